/*
 * Holds a part's name, job title, sprite and the position where the next part attaches.
 */
using System;
using UnityEngine;

[Serializable]
public class bodypart : MonoBehaviour
{
	public string partName = "Yah";
	public string jobTitle = "Yeh";
	public int[] questionAnswer;
	public Transform connector;
	public Vector3 connectorPos;
	public SpriteRenderer sprite;
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		// The position is copied every frame, so connectorPos follows the connector after the part
		// moves.
		if (connector != null) connectorPos = connector.position;
	}

}
