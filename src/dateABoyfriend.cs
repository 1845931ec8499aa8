/*
 * Runs a three-question date against the boyfriend built by boyFriendGen and keeps the win, loss,
 * streak and dates-gone-on counters. InitiateDate flags the date and, after timeBetweenPhases,
 * sets phaseNumber to 1. Update shows the phase object that matches phaseNumber and redraws the
 * labels each frame. Phase1, Phase2 and Phase3 each score one answer, fill or break one heart and
 * move to the next phase, with Phase3 starting EndDate. EndDate updates the counters, asks
 * savedInfo to save, may play an advert and brings back the build controls.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

[System.Serializable]
public class dateABoyfriend : MonoBehaviour {

public savedInfo savedInfo;



public advertScript advert;
/// <summary>
/// Counts finished dates since the last advert. EndDate raises it until it equals advertOnNumber,
/// then advertises and resets it to 0, so with advertOnNumber 2 the advert plays on every third
/// date (0 to 1, 1 to 2, then 2 triggers it).
/// </summary>
public int advertNumber;
public int advertOnNumber = 2;

public GameObject adReactionSound;

/// <summary>
/// True from InitiateDate until five seconds into EndDate, and Update keys the UI on it.
/// </summary>
public  bool dateInitiated ;
public  int datesWon ;
public  int datesLost ;
public  int datesWonInARow ;

public  int datesGoneOn ;
public  Text datesWonText ;
public  Image statusProgressBar ;
public  float statusFloat ;




public Text datesLostText ;
public Text datesComboText ;
public Text ComboCountText ;
public Text dateStatus ;
public Text dateLostText ;

public string[] dateStatusList;

public BoyFriendGenerator boyFriendGen;

 public int phaseNumber ;
 /// <summary>
 /// Hearts won in the current date. InitiateDate zeroes it and each Phase adds at most one, so it
 /// ends between 0 and 3.
 /// </summary>
 public int datePoints ;
 public float timeBetweenPhases = 1.5f;

 public GameObject[] phaseObjects;

 public GameObject buildButton ;
public GameObject businessCard ;
 public GameObject compatibilityGroup ;
 public Image[] compatibilityImages ;
 public Sprite heartEmpty ;
 public Sprite heartFull ;
public  Sprite heartBroken ;
 public Animator anim ;
[HideInInspector]
public bodypart torso1Script ;
 [HideInInspector]
 public bodypart head1Script ;
 [HideInInspector]
 public bodypart legs1Script ;






public virtual void  Awake (){
Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER","yes");
	anim.SetBool ("DateInProgress" ,false );
	for(int i = 0; i < compatibilityImages.Length; i ++)
		compatibilityImages[i].sprite = heartEmpty ;

	compatibilityGroup.SetActive (false );

	}




public virtual void  Update (){
	if(dateInitiated == true ){
		// The Phase coroutines read these references, so an answer must come after at least one
		// Update with dateInitiated true.
		head1Script = boyFriendGen.head1Script ;
		torso1Script= boyFriendGen.torso1Script ;
		legs1Script= boyFriendGen.legs1Script ;

		buildButton.SetActive (false );
		compatibilityGroup.SetActive (true );
		businessCard.SetActive (false );
		}else
		compatibilityGroup.SetActive (false );

	if(dateInitiated == true  && phaseNumber == 0){
		}

	// Deactivate all phases
	if(phaseNumber == 0 ){
		phaseObjects[0].SetActive (false );
		phaseObjects[1].SetActive (false );
		phaseObjects[2].SetActive (false );
		}

	// Phase 1
	if(phaseNumber == 1 ){

		phaseObjects[0].SetActive (true );
		phaseObjects[1].SetActive (false );
		phaseObjects[2].SetActive (false );
		}

	// Phase 2
	if(phaseNumber == 2 ){
		phaseObjects[0].SetActive (false );
		phaseObjects[1].SetActive (true );
		phaseObjects[2].SetActive (false );
		}

	// Phase 3
	if(phaseNumber == 3 ){
		phaseObjects[0].SetActive (false );
		phaseObjects[1].SetActive (false );
		phaseObjects[2].SetActive (true );
		}
		
		
datesLostText.text = "Streak: " + datesWonInARow + "  Hearts Broken : " + datesLost ;
datesWonText.text = "Boys Captured: " +  datesWon + " of " +  datesGoneOn + " dated";

datesComboText.text = "Streak: " + datesWonInARow ;
dateLostText.text =  datesGoneOn + " dates so far! Don't maybe give up.";
ComboCountText.text = "x" + datesWonInARow ;

// The status text comes from dateStatusList at index datesWon, so the list needs an entry for each
// win count that is reached.
dateStatus.text = "Status: " +dateStatusList[datesWon] ;



// The bar fills by 1/159 per win: at datesWon 0 it is 1/159 (about 0.006), and at 158 it reaches
// 1.0.
statusFloat = (datesWon +1) / 159f;
statusProgressBar.fillAmount = statusFloat;
}






public virtual void  InitiateDate (){

	dateInitiated = true;
	anim.SetBool ("DateInProgress" , true );

	// Reset DatePoints
	datePoints = 0;
	StartCoroutine(InitiateDateProxy());




	}
public virtual IEnumerator  InitiateDateProxy (){
	yield return new WaitForSeconds(timeBetweenPhases);
	phaseNumber = 1;
	}







// Cancel Date
public virtual void  CancelDate (float money ){
	}





// Phase 1	
public virtual IEnumerator  Phase1 (int answer ){
	
	
	// The answer scores if it matches any of the first three entries of the legs part's
	// questionAnswer.
	if(answer == legs1Script .questionAnswer[0]  || answer == legs1Script .questionAnswer[1]  || answer == legs1Script .questionAnswer[2] ){
		datePoints ++;
		Success();
		
		compatibilityImages[0].sprite = heartFull;
		}else{
		
		Failure();
		
		compatibilityImages[0].sprite = heartBroken;
		}
	// Phase 0 hides every phase object during the pause before phase 2 appears.
	phaseNumber = 0;
	yield return new WaitForSeconds(.1f);
	yield return new WaitForSeconds(timeBetweenPhases);
	phaseNumber = 2;
	}


// Phase 2	
public virtual IEnumerator  Phase2 (int answer ){
	
	
	if(answer == torso1Script .questionAnswer[0]  || answer == torso1Script .questionAnswer[1]  || answer == torso1Script .questionAnswer[2] ){
		datePoints ++;
		Success();
		
		compatibilityImages[1].sprite = heartFull;
		}
	// This is the same test negated, so exactly one of the two branches runs for any answer.
	if(answer != torso1Script .questionAnswer[0]  && answer != torso1Script .questionAnswer[1]  && answer != torso1Script .questionAnswer[2] ){
		
		Failure();
		
		compatibilityImages[1].sprite = heartBroken;
		}
	phaseNumber = 0;
	yield return new WaitForSeconds(.1f);
	yield return new WaitForSeconds(timeBetweenPhases);
	phaseNumber = 3;

	}





// Phase 3	
public virtual IEnumerator  Phase3 (int answer ){


	if(answer == head1Script .questionAnswer[0]  || answer == head1Script .questionAnswer[1]  || answer == head1Script .questionAnswer[2] ){
		datePoints ++;
		Success();
		
		compatibilityImages[2].sprite = heartFull;
		}else{
		
		Failure();
		
		compatibilityImages[2].sprite = heartBroken;
		}
	phaseNumber = 0 ;
	yield return new WaitForSeconds(.1f);
	
	// Phase3 hands over to EndDate instead of moving phaseNumber on, so all phase objects stay
	// hidden.
	StartCoroutine(EndDate());
	
	
	
	}


public virtual IEnumerator  EndDate (){
	// Only a perfect three-heart date counts as a win and extends the streak. Any lower score
	// resets the streak.
	if(datePoints  >= 3){
		datesWon ++;
		datesWonInARow ++;
		datesWonText.text = "Boys Captured : " +  datesWon ;
		datesComboText.text = "Boy Streak : " +  datesWonInARow ;
		}else{
		datesWonInARow = 0;
		}
	
	datesGoneOn ++;
	// A date counts as lost only with zero hearts, so a one- or two-heart date is neither won nor
	// lost, but it still adds to datesGoneOn.
	if(datePoints  <= 0 ){
		datesLost ++;
		datesLostText.text = "Broken Boy Hearts : " +  datesLost ;
		}
	
	anim.SetInteger ("datePoints" , datePoints );
	yield return new WaitForSeconds(.1f);
	anim.SetBool ("DateInProgress", false);
	// Save is started here and again after the hearts are reset below. Each call copies the
	// current counters into savedInfo.
	StartCoroutine(savedInfo.Save());
	yield return new WaitForSeconds(5);
	dateInitiated = false;
	yield return new WaitForSeconds(.5f);
	for(int i = 0; i < compatibilityImages.Length; i ++)
		compatibilityImages[i].sprite = heartEmpty ;
	StartCoroutine(savedInfo.Save());
	yield return new WaitForSeconds(2.55f);


if(advertNumber != advertOnNumber){
advertNumber ++;}else{

adReactionSound.SetActive(true);
yield return new WaitForSeconds(2);


gameObject.SendMessage("Advertise");
advertNumber = 0;
}


adReactionSound.SetActive(false);

// Brings back the controls hidden while the date ran, so the player can start another date.
buildButton.SetActive (true );
businessCard.SetActive (true );
boyFriendGen.backButton.SetActive (true );
}




// Success
public virtual void  Success (){
	anim.SetTrigger ("Success" );
	}

// Failure
public virtual void  Failure (){
	anim.SetTrigger ("Failure" );
	}



// Main Function
public virtual void  Main (){
	}
}
