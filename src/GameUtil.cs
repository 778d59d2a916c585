/*
 * A lazily created plain-class singleton. It reads grid indices from GameObject names and shows or
 * hides dialogs with a scale tween, setting the GameContext pause and dialog flags to match.
 */
using UnityEngine;
using System.Collections;


public class GameUtil
	{
		
		private static GameUtil mInstance;
		
		public static GameUtil Instance ()
		{
			if (mInstance == null) {
				mInstance = new GameUtil ();
			}
			return mInstance;
		}
		
		public int getI (GameObject obj)
		{
		
			string[] str = obj.name.Split (' ');
			// The name must hold space-separated fields: for "Ball 3 5", getI returns 3 and getJ
			// returns 5. Too few fields throws IndexOutOfRangeException, and non-numeric text
			// throws FormatException.
			return int.Parse (str [1]);
		}
		
		public int getJ (GameObject obj)
		{
			
			string[] str = obj.name.Split (' ');
			return int.Parse (str [2]);
		}
		
	//---------------------------dialog -----------------------------
	public void  ShowDialog(GameObject dialog)
	{
		GameContext.isShowDialog = true;
		GameContext.isPause = true;
		dialog.SetActive (true);
		iTween.ScaleTo (dialog, iTween.Hash ("scale", new Vector3 (1, 1, 1), "time", 0.5f, 
		                                           "speed", 3, "easetype", iTween.EaseType.spring));
	}
	       
	
	/// <summary>
	/// Must be started as a coroutine by a MonoBehaviour. isShowDialog clears at once, while
	/// isPause clears at 0.1 s when the dialog is deactivated, before the 0.5 s tween would end.
	/// </summary>
	public IEnumerator HideDialog(GameObject dialog)
	{
		GameContext.isShowDialog = false;
		iTween.ScaleTo (dialog, iTween.Hash ("scale", new Vector3 (0.5f, 0.5f, 1), "time", 0.5f, 
		                                         "speed", 4, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(0.1f);
		dialog.SetActive (false);
		GameContext.isPause = false;
	}
	}
