using System;
using UnityEngine;
using UnityEngine.Advertisements;

[Serializable]
public class advertScript : MonoBehaviour
{
	/// <summary>
	/// Only Advertise has a body, and it shows an advert without these fields.
	/// </summary>
	public dateABoyfriend dateScript;
	public MonoBehaviour ad;
	public MonoBehaviour UnityAdsHelper;
	
	public virtual void Awake()
	{
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void Advertise()
	{
		Advertisement.Show();
	}
	
	public virtual void UnAdvertise()
	{
	}

}
