/*
 * Runs the tutorial scene. Start registers the singleton, hides both panels, links to the global
 * GameManager, activates the map scene for lighting and places the player at the first start
 * point. Collision blocks report an index here, which stops the controls, freezes the player's
 * rigidbody and plays that index's clip, or shows the completion panel for -1. Closing the video
 * resumes play. Game events are forwarded to the global manager, and a fall clears the last
 * trigger so a block can fire again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.SceneManagement;
using System;
using Object = UnityEngine.Object;

public class GameManagerTutorial : MonoBehaviour, IGameManager
{	
	public List<Transform> baslangiclar;
	public int idxTutorial = 0;

	public VideoPlayer vp;

	public List<VideoClip> vc;
	public Text txtVideo;

	public GameObject vidContainer;
	public GameObject completeContainer;

	GameManager gm;

	void Awake()
	{
		GameManagerHelpers.EditordenBaslatmaFixi();
	}
	void Start()
	{
		i = this;			
		vidContainer.SetActive(false);
		completeContainer.SetActive(false);
		
		// Must run before StartGame, because baslangicAyarlama reads gm.
		Baglantilar();
		SkyBoxAyarla();

		StartGame();
	}

	public static GameManagerTutorial i;

	private Rigidbody rb;
	/// <summary>
	/// Uses rb, so StartGame must already have run.
	/// </summary>
	public void OnTutorialCollusion(int tutorialIdx)
	{		
		if(ControlTypesManager.i)
		{
			ControlTypesManager.i.DisableAll();
		}
		
		rb.isKinematic = true;
		
		// -1 marks the final block; any other index must be valid in vc.
		if(tutorialIdx==-1)
		{
			TutorialComplete();
		}
		else
		{
			idxTutorial = tutorialIdx;
			ShowTutorialVideo(tutorialIdx);
		}

		Debug.LogWarning("TutorialCollusion OnCollisionEnter "+tutorialIdx);
	}	

	public void OnBtnCloseClicked()
	{
		Debug.LogWarning("OnBtnCloseClicked");
		vp.Stop();
		vidContainer.SetActive(false);
		// Unfreezes the rigidbody frozen when the video opened.
		rb.isKinematic = false;

		if(ControlTypesManager.i)
		{
			ControlTypesManager.i.Reload();
		}
	}

	void ShowTutorialVideo(int tutorialIdx)
	{
		vidContainer.SetActive(true);
		txtVideo.text = "Tutorial "+tutorialIdx;
		vp.clip = vc[tutorialIdx];
		vp.Play();
	}

	public void OnCloseTutorial()
	{
		completeContainer.SetActive(false);
	
		SceneManager.LoadScene("mainmenu");
	}

	private void TutorialComplete()
	{
		Debug.LogWarning("TutorialComplete");
		completeContainer.SetActive(true);
	}

	public void StartGame()
	{
		// Caches the player's Rigidbody, which the collision and close handlers freeze and
		// unfreeze.
		rb = GameState.playerRigidBody.GetComponent<Rigidbody>();

		baslangicAyarlama();

		GameState.gameManagerSingle.StartGame();
	}
	
	
	private void Baglantilar()
	{		
		GameState.GameManager = this;

		gm = GameState.gameManagerSingle;


		if(gm==null)
		{
			Debug.LogError("GamaManagerParkour couldn't find global GameManager");
		}
	}

	
	

	public void baslangicAyarlama()
	{
		// baslangiclar needs an entry for the current idxTutorial.
		gm.m_player.transform.position = baslangiclar[idxTutorial].transform.position;
		gm.m_player.transform.rotation = baslangiclar[idxTutorial].transform.rotation;
		
		gm.RandomizePlayerLocation();
	}

	public void SkyBoxAyarla()
	{	
		SceneSkyKullan();
	}

	public void SceneSkyKullan()
	{
		string sahne = GameState.ParkourSceneNames[GameState.ParkourMap];
        Scene scn = SceneManager.GetSceneByName(sahne);
        // Making the map scene active lets DynamicGI.UpdateEnvironment take that scene's
        // environment settings.
        SceneManager.SetActiveScene(scn);
        DynamicGI.UpdateEnvironment();
	}	


	public void Olay_CarpismaSkorKutusu(object gonderen, object veri)
	{
		gm.Olay_CarpismaSkorKutusu(gonderen, veri);
	}

	public void Olay_CarpismaZiplamaKutusu(object gonderen, object veri)
	{
		gm.Olay_CarpismaZiplamaKutusu(gonderen, veri);
	}


	public void Olay_OyuncuDustu(object gonderen, object veri)
	{
		// Clears the static trigger so the same block can start its tutorial again after a
		// respawn.
		TutorialCollusion.LastTrigger = null;
		gm.Olay_OyuncuDustu(gonderen, veri);	
	}

	public void Olay_LevelTamamlandi(object gonderen, object veri)
	{
		gm.Olay_LevelTamamlandi(gonderen, veri);	
		// A completed level is also handled as a fall, which clears the last trigger too.
		Olay_OyuncuDustu(null, null);
	}	
}
