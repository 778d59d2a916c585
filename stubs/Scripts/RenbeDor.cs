// Stand-in for the RenbeDor helpers: ads (ShowAdmob), the Facebook invite (RenbeDorFB) and the
// more-games list (GetAds, ItemMoreGame). No service is reached; ads and invites print what happens.
using System.Collections.Generic;
using UnityEngine;

namespace RenbeDor
{
	public class ShowAdmob
	{
		static ShowAdmob mInstance;
		public static ShowAdmob Instance { get { return mInstance ?? (mInstance = new ShowAdmob()); } }

		public void ShowInterstitial (int a, int b) { Debug.Log("Ad: an interstitial would show"); }
		public void ShowInterstitial2 () { Debug.Log("Ad: an interstitial would show"); }
		public void showBanner () { Debug.Log("Ad: a banner would show"); }
	}

	public class RenbeDorFB
	{
		static RenbeDorFB mInstance;
		public static RenbeDorFB Instance { get { return mInstance ?? (mInstance = new RenbeDorFB()); } }

		// Stands in for the invite dialog, as if the player sent the invite.
		public void InviteFB ()
		{
			if (GameContext.numberBom >= GameContext.maxBomb) Debug.Log(GameContext.mesageMaxBomb);
			else if (GameContext.limitInvite <= 0) Debug.Log(GameContext.limitMesageInviteFB);
			else
			{
				GameContext.limitInvite--;
				Debug.Log(GameContext.mesageInviteFB);
				if (GameContext.isHome) HomeControl.Instance.InviteSuscces();
				else GameControl.Instance.InviteFriendSuccess();
			}
		}
	}

	[System.Serializable]
	public class GameAd
	{
		public string nameGame, linkGame, linkIcon;
	}

	// The cross-promotion list the ad service would send; the scene gives it its entries.
	public class GetAds : MonoBehaviour
	{
		public List<GameAd> listGames = new List<GameAd>();
	}

	public class ItemMoreGame : MonoBehaviour
	{
		public string nameGame, linkDownload, linkIcon;

		// Keeps the icon's link (nothing is downloaded) and shows the name on the item's label.
		public void SetIconGame (string link)
		{
			linkIcon = link;
			UILabel label = GetComponent<UILabel>();
			if (label != null) label.text = nameGame;
		}
	}
}
