/*
 * Button calls the method named by message on target, passing param.
 */
using System;
using UnityEngine;

[Serializable]
public class buttonScript : MonoBehaviour
{
	public string message = "Phase1";
	public int param = 1;
	public GameObject target;
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void Button()
	{
		target.SendMessage(message, param);
	}
}
