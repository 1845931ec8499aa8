using System;
using UnityEngine;

[Serializable]
public class advertScript : MonoBehaviour
{
	/// <summary>
	/// The methods below have empty bodies, so these fields are never used.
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
	}
	
	public virtual void UnAdvertise()
	{
	}

}
