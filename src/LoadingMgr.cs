/*
 * Drives the loading screen. It loads and decrypts the tables, then adds the sound and airplane
 * manager scenes if they are missing, and finally loads the scene named in sceneName. It spins a
 * loading bar between the steps.
 */
using UnityEngine;
using System.Collections;

public class LoadingMgr : MonoBehaviour {

	public Transform loadingBar;
	float m_fElapsedTimer; 
	void Start () {
		Time.timeScale = 1;
		// The object survives the scene load below, so the coroutine can finish.
		DontDestroyOnLoad(this.gameObject);
		TagMgr.LoadingMgr = this;
		StartCoroutine(Load());
	}

	public static string SCENE_GAME = "GameScene";
	public static string SCENE_MENU = "MainUIScene";
	public static string SCENE_C_TUTORIAL = "GameScene_C_Tutorial";
	public static string SCENE_A_TUTORIAL = "GameScene_A_Tutorial";
	/// <summary>
	/// Other code sets this before loading LoadingUIScene; Load reads it to pick the target scene.
	/// </summary>
	public static string sceneName = SCENE_GAME;		// game -> main menu

	IEnumerator Load(){
		
		//1단계 : 테이블 로딩
		TableMgr.LoadAll();
		
		yield return new WaitForEndOfFrame();
		//로딩바 회전 코드
		m_fElapsedTimer += 5f;
		loadingBar.Rotate( 0, 0, m_fElapsedTimer );
		
		yield return new WaitForEndOfFrame();
		//2단계 : 테이블 단순 복호화
		TableMgr.LoadForDecrypt( false );

		yield return new WaitForEndOfFrame();

		AsyncOperation async;

		// Each manager scene is added only when its manager has not already registered in TagMgr,
		// which avoids duplicates.
		if(TagMgr.SoundMgr == null){
			async = Application.LoadLevelAdditiveAsync( "SoundMgr" );
			while( async.isDone == false )
			{
				m_fElapsedTimer += 5f;
				loadingBar.Rotate( 0, 0, m_fElapsedTimer );
				yield return true;
			}
		}

		if(TagMgr.AirplaneMgr == null){
			async = Application.LoadLevelAdditiveAsync( "AirplaneMgr" );
			while( async.isDone == false )
			{
				m_fElapsedTimer += 5f;
				loadingBar.Rotate( 0, 0, m_fElapsedTimer );
				yield return true;
			}
		}

		async = Application.LoadLevelAsync( sceneName );

		//로딩바 회전 코드
		while( async.isDone == false )
		{
			m_fElapsedTimer += 5f;
			loadingBar.Rotate( 0, 0,m_fElapsedTimer );
			yield return true;
		}
		
		m_fElapsedTimer += 5f;
		loadingBar.Rotate( 0, 0, m_fElapsedTimer );
	}
}
