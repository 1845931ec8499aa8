/*
 * Mirrors the four date counters of dateScript and passes them between that script and other
 * components on the same GameObject. Load, started from Awake, waits 0.1 s and then pushes this
 * component's own field values into dateScript through the LoadDates methods. Save does the
 * reverse: it copies dateScript's counters in and broadcasts them with SendMessage, followed by
 * SaveProxy.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class savedInfo : MonoBehaviour {


[SerializeField]
 public int datesWon ;
[SerializeField]
 public int datesLost ;
 public int datesWonInARow ;
 public int datesGoneOn ;


// Game Session Data
public dateABoyfriend dateScript ;
public Text winsText ;





public virtual void  Awake (){
	StartCoroutine(Load());
	}

public virtual void  Update (){
winsText.text = "Save Info Wins : " + datesWon;
	}






// Main Saving Function
public virtual IEnumerator  Save (){
datesWon = dateScript.datesWon;
datesLost = dateScript.datesLost;
datesWonInARow = dateScript.datesWonInARow;
datesGoneOn = dateScript.datesGoneOn;

	// The four counters and SaveProxy are sent twice, 1.5 s apart, each time with the values
	// captured at the start of Save.
	yield return new WaitForSeconds(.25f);
	gameObject.SendMessage ("DatesWon" ,datesWon );
	gameObject.SendMessage ("DatesLost" ,datesLost );
	gameObject.SendMessage ("DatesWonInARow" ,datesWonInARow );
	gameObject.SendMessage ("DatesGoneOn" ,datesGoneOn );
	yield return new WaitForSeconds(.25f);
	gameObject.SendMessage ("SaveProxy" );
	yield return new WaitForSeconds(1.5f);
	gameObject.SendMessage ("DatesWon" ,datesWon );
	gameObject.SendMessage ("DatesLost" ,datesLost );
	gameObject.SendMessage ("DatesWonInARow" ,datesWonInARow );
	gameObject.SendMessage ("DatesGoneOn" ,datesGoneOn );
	
	gameObject.SendMessage ("SaveProxy" );
	
	}





public virtual IEnumerator  Load (){
	yield return new WaitForSeconds(.1f);
	LoadDatesWon(datesWon);
	LoadDatesLost(datesLost);
	LoadDatesGoneOn(datesGoneOn);
	LoadDatesWonInARow(datesWonInARow);
	}






/// <summary>
/// Each LoadDates method sets the same counter both here and on dateScript, so the two copies stay
/// equal.
/// </summary>
public virtual void  LoadDatesWon (int number ){
	
	datesWon = number;
	dateScript.datesWon =  number;


	}
	public virtual void  LoadDatesGoneOn (int number ){
	
	datesGoneOn = number;
	dateScript.datesGoneOn =  number;
	


		
	}
public virtual void  LoadDatesLost (int number ){
	datesLost = number;
	dateScript.datesLost = number;
	
	}
	public virtual void  LoadDatesWonInARow (int number ){
	datesWonInARow = number;
	dateScript.datesWonInARow = number;
	
	}



// Reset
public virtual void  Reset (){
	}

// Main
public virtual void  Main (){
	}
}
