/*
 * Each LateUpdate, sets thingToActivate's active state to match whether thingToCheck itself is
 * active.
 */
using System;
using UnityEngine;

[Serializable]
public class IfActiveImActive : MonoBehaviour
{
	public GameObject thingToCheck;
	public GameObject thingToActivate;
	
	public virtual void Start()
	{
	}
	
	public virtual void LateUpdate()
	{
		bool ad = true;
		if (thingToCheck.activeSelf == ad) thingToActivate.SetActive(true); else thingToActivate.SetActive(false);
	}

}
