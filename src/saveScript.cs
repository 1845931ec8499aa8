/*
 * Carries four date counts between PlayerPrefs and savedInfo: Awake reads each stored count, 0
 * where none was saved, into savedInfo's matching Load method, and the four setters store one
 * count each under the same keys, which SaveProxy then writes out.
 */
using System;
using UnityEngine;

[Serializable]
public class saveScript : MonoBehaviour
{
	public savedInfo savedInfo;
	
	public virtual void Awake()
	{
		// The saved counts reach savedInfo before its Load hands them on to the date.
		savedInfo.LoadDatesWon(PlayerPrefs.GetInt("DatesWon"));
		savedInfo.LoadDatesLost(PlayerPrefs.GetInt("DatesLost"));
		savedInfo.LoadDatesWonInARow(PlayerPrefs.GetInt("DatesWonInARow"));
		savedInfo.LoadDatesGoneOn(PlayerPrefs.GetInt("DatesGoneOn"));
	}
	
	public virtual void DatesWon(int number) => PlayerPrefs.SetInt("DatesWon", number);
	
	public virtual void DatesLost(int number) => PlayerPrefs.SetInt("DatesLost", number);
	
	public virtual void DatesWonInARow(int number) => PlayerPrefs.SetInt("DatesWonInARow", number);
	
	public virtual void DatesGoneOn(int number) => PlayerPrefs.SetInt("DatesGoneOn", number);
	
	public virtual void SaveProxy() => PlayerPrefs.Save();

}
