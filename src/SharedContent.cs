/*
 * Central holder of scene references: the menu, mode, vehicle and track screens, the GameManager
 * and the gameplay panels, so each controller can switch screens through one object.
 */
using UnityEngine;

[System.Serializable]
public class GameplayUI{
	public GameObject gameplayPanel;
	public GameObject pausePanel;
	/// <summary>
	/// Text holders are kept as GameObjects; GameManager fetches their Text component each time it
	/// writes.
	/// </summary>
	public GameObject totalCoinsText;

	[Header("Level Complete")]
	public GameObject trackCompletePanel;
	public GameObject trackCompleteRewardText;
	public GameObject lvlCmpBestText;
	public GameObject lvlCmpCurrentText;

	[Header("Gameover")]
	public GameObject trackFailPanel;
	public GameObject lvlFailBestText;

	[Header("Watch Video Panel")]
	public GameObject watchVideoPanel;
}

public class SharedContent : MonoBehaviour {

	public MainMenuController mainMenu;
	public GameModesController gameModes;
	public VehicalSelectionController vehicalSelection;
	public TrackSelectionController trackSelection;
	public GameManager gameManager;

	[Header("GamePlay UI")]
	public GameplayUI gameplayUI;

	public GameObject loadingScreen;
	// Use this for initialization
	void Start () {
	
	}
}
