/*
 * Holds the UI references for one home-screen leaderboard row: background, rank, name and league
 * score text.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderBoardPlayerPrefabsOnHome : MonoBehaviour
{
	[Header("BG")]
	public GameObject BackgroundImage;
	[Header("Leaderboard daki Sirasi")]
	public Text OrderText;
	[Header("Leaderboard daki Adi")]
	public Text NameText;
	[Header("Leaderboard daki Lig Skoru")]
	public Text LeagueScoreText;

}
