/*
 * Builds a random figure from head, torso and leg prefabs and lets repeated button presses lock
 * the parts one at a time. StartGenerate turns presses into the generating flags. Update reads
 * those flags each frame, starts a Generate pass whenever generatingVisuals is set, and refreshes
 * the name, job title and tint from the current parts. Generate re-rolls each unlocked part from
 * the legs up, placing each piece at the connector of the part below, and requests another pass
 * until all three flags are false.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

[Serializable]
public class BoyFriendGenerator : MonoBehaviour
{
	public GameObject theBoyParent;
	public GameObject[] heads;
	public GameObject[] torsos;
	public GameObject[] legs;
	public GameObject head1;
	public GameObject torso1;
	public GameObject legs1;
	public bodypart torso1Script;
	public bodypart head1Script;
	public bodypart legs1Script;
	public GameObject dateOrPass;
	public GameObject backButton;
	public GameObject buildButton;
	public GameObject businessCard;
	public boyfriendAudio bfAudio;
	public bool generating;
	[HideInInspector]
	public bool generatingVisuals;
	[HideInInspector]
	public bool generatingHead;
	[HideInInspector]
	public bool generatingTorso;
	[HideInInspector]
	public bool generatingLeg;
	[HideInInspector]
	public bool generationStarted;
	[HideInInspector]
	public Vector3 floorPos = new Vector3(0, -4.81f, 0);
	[HideInInspector]
	public Vector3 legsConnectorPos = Vector3.zero;
	[HideInInspector]
	public Vector3 torsoConnectorPos = Vector3.zero;
	public string bfName = "Build A Boyfriend Jones";
	public Text bfNameSlot;
	public string bfJobTitle = "Blankedy at Blank Co. (Part-time Blank)";
	public Text bfJobTitleSlot;
	public Color generatingColor;
	public Color generatedColor;
	public Animator anim;
	public int buttonPressCount;
	public bool buttonPressed;
	public bool startMenuOn;
	public GameObject legsPrefab;
	public GameObject torsoPrefab;
	public GameObject headPrefab;
	
	public virtual void Awake()
	{
		torso1Script = torso1.GetComponent<bodypart>();
		StartMenuOn();
	}
	
	public virtual void Update()
	{
		bool ad = true;
		// The components are fetched again every frame because Generate destroys and replaces
		// legs1, torso1 and head1 with new instances.
		legs1Script = legs1.GetComponent<bodypart>();
		torso1Script = torso1.GetComponent<bodypart>();
		head1Script = head1.GetComponent<bodypart>();
		torsoConnectorPos = torso1Script.connectorPos;
		if (legs1 != null) legsConnectorPos = legs1Script.connectorPos;
		if (startMenuOn == ad) {
			buildButton.SetActive(false);
			businessCard.SetActive(false);
		}
		bfName = head1Script.partName + " " + torso1Script.partName + " " + legs1Script.partName;
		bfNameSlot.text = bfName;
		// With torso job "Chef", legs job "Diner" and head job "Juggler", this gives "Chef at
		// Diner (Part-time Juggler)".
		bfJobTitle = torso1Script.jobTitle + " at " + legs1Script.jobTitle + " (Part-time " + head1Script.jobTitle + ")";
		bfJobTitleSlot.text = bfJobTitle;
		// The flag is cleared before the coroutine starts, so each request starts one pass;
		// Generate sets the flag again to ask for the next pass.
		if (generatingVisuals) {
			generatingVisuals = false;
			StartCoroutine(Generate());
		}
		anim.SetBool("Generating", generationStarted);
		if (!generationStarted) anim.SetBool("Start", false);
		// Once every part is locked, the press count goes back to zero, so the next run counts
		// presses from scratch.
		if (!generatingHead && !generatingTorso && !generatingLeg) buttonPressCount = 0;
		if (generatingHead) head1Script.sprite.color = generatingColor; else head1Script.sprite.color = generatedColor;
		if (generatingTorso) torso1Script.sprite.color = generatingColor; else torso1Script.sprite.color = generatedColor;
		if (generatingLeg) legs1Script.sprite.color = generatingColor; else legs1Script.sprite.color = generatedColor;
	}
	
	public virtual IEnumerator Generate()
	{
		bool ad = true;
		if (generatingLeg == ad) {
			Destroy(legs1);
			// The integer Range excludes its upper bound, so with 4 leg prefabs the index is 0 to
			// 3; an empty array throws.
			legsPrefab = Instantiate(legs[UnityEngine.Random.Range(0, legs.Length)], floorPos, Quaternion.identity);
			legs1 = legsPrefab;
		}
		// The pause spans at least one frame, so the new legs' connector position can reach
		// legsConnectorPos through Update before the torso is placed.
		yield return new WaitForSeconds(0.035f);
		if (generatingTorso == ad) {
			Destroy(torso1);
			torsoPrefab = Instantiate(torsos[UnityEngine.Random.Range(0, torsos.Length)], legsConnectorPos, Quaternion.identity);
			torso1 = torsoPrefab;
		}
		else torso1.transform.position = legsConnectorPos;
		yield return new WaitForSeconds(0.035f);
		if (generatingHead == ad) {
			Destroy(head1);
			headPrefab = Instantiate(heads[UnityEngine.Random.Range(0, heads.Length)], torsoConnectorPos, Quaternion.identity);
			head1 = headPrefab;
		}
		else head1.transform.position = torsoConnectorPos;
		yield return new WaitForSeconds(0.035f);
		// When nothing is generating, the result screen is shown. Otherwise, setting
		// generatingVisuals makes the next Update start another pass.
		if (!generatingHead && !generatingTorso && !generatingLeg) {
			generatingVisuals = false;
			dateOrPass.SetActive(true);
			buildButton.SetActive(false);
			businessCard.SetActive(true);
			generating = false;
		}
		else {
			generating = true;
			generatingVisuals = true;
			businessCard.SetActive(false);
		}
	}
	
	public virtual IEnumerator StartGenerate()
	{
		// buttonPressed blocks further presses for about 0.55 s, until this coroutine clears it.
		if (!buttonPressed) {
			backButton.SetActive(false);
			buttonPressed = true;
			// Trace: the first press starts the run and the count becomes 1. The second press
			// locks the head, and the third also locks the torso. The fourth also locks the legs,
			// so all flags are false and EndGeneration runs.
			if (buttonPressCount >= 1) anim.SetTrigger("Hiccup");
			if (buttonPressCount >= 1) generatingHead = false;
			if (buttonPressCount >= 2) generatingTorso = false;
			if (buttonPressCount >= 3) generatingLeg = false;
			if (!generationStarted) {
				generationStarted = true;
				buttonPressCount = 0;
				anim.SetBool("Start", true);
				yield return new WaitForSeconds(0.1f);
				anim.SetBool("Start", false);
				yield return new WaitForSeconds(2);
				generatingHead = true;
				generatingTorso = true;
				generatingLeg = true;
				generatingVisuals = true;
			}
			if (!generatingHead && !generatingTorso && !generatingLeg) EndGeneration();
			yield return new WaitForSeconds(0.05f);
			// After EndGeneration, this increment does not last, because Update resets the count
			// to zero while no part is generating.
			buttonPressCount++;
			yield return new WaitForSeconds(0.5f);
			buttonPressed = false;
		}
	}
	
	/// <summary>
	/// Clearing every flag also makes any Generate pass still running take its finished branch.
	/// </summary>
	public virtual void EndGeneration()
	{
		buttonPressCount = 0;
		generatingHead = false;
		generatingTorso = false;
		generatingLeg = false;
		generationStarted = false;
		generatingVisuals = false;
		dateOrPass.SetActive(true);
		buildButton.SetActive(false);
		businessCard.SetActive(true);
	}
	
	public virtual void StartMenuOn()
	{
		startMenuOn = true;
		buildButton.SetActive(false);
		businessCard.SetActive(false);
	}
	
	public virtual void StartMenuOff()
	{
		startMenuOn = false;
		StartCoroutine(StartMenuOffProxy());
	}
	
	public virtual IEnumerator StartMenuOffProxy()
	{
		// The build button and business card appear only 4 s after the start menu closes.
		yield return new WaitForSeconds(4);
		buildButton.SetActive(true);
		businessCard.SetActive(true);
	}

}
