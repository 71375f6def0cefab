/*
 * Drives the menu camera between numbered positions, fades the main music and toggles level
 * panels. Each GoTo_n moves the camera to position n, sets the gambler's bet to n, shows panel n
 * and panel 10, hides panel 0 and selects character n-1 on the Thrower. BackCam returns to
 * position 0, raises the music and clears the camera's look modes. levelPanels therefore needs at
 * least 11 entries and camPositions at least 10.
 */
using UnityEngine;

public class Director : MonoBehaviour {

	public Transform mainCam;
	public Transform[] camPositions;
	public GameObject[] levelPanels;

	public int camNum;

	public float distance;
	public float minDistance = 0.01f;

	public bool moving;
	public bool musicUp;
	public bool musicDown;
	private bool starting;

	public Thrower thrower;
	public Gambler gambler;
	public UI_Script uIScript;
	public FollowTarget fTarget;

	public AudioSource mainMusic;

	// Use this for initialization
	void Start () {

		BackCam();
	}
	
	// Update is called once per frame
	void Update () {

		if(moving){
			// Lerping from the current pose by Time.deltaTime eases in and slows near the target,
			// so movement ends at the minDistance threshold rather than the exact point.
			mainCam.position = Vector3.Lerp(mainCam.position, camPositions[camNum].position, Time.deltaTime);
			mainCam.localRotation = Quaternion.Lerp(mainCam.localRotation, camPositions[camNum].localRotation, Time.deltaTime);

			distance = Vector3.Distance(mainCam.position, camPositions[camNum].position);

			if(distance <= minDistance)
				moving = false;
		}

		if(musicUp){
			// Volume rises 0.5 per second and stops at 0.5; fading down stops at 0.25, so neither
			// fade silences the music.
			mainMusic.volume += 0.5f*Time.deltaTime;
			if(mainMusic.volume >= 0.5f)
				musicUp = false;
		}

		if(musicDown){
			mainMusic.volume -= 0.5f*Time.deltaTime;
			if(mainMusic.volume <= 0.25f)
				musicDown = false;
		}
	}

	public void GoToCam(int num){
		camNum = num;
		moving = true;
	}

	public void MainPanel(){
		levelPanels[0].SetActive(true);
	}

	public void LevelsOff(){
		for(int i = 0; i < levelPanels.Length; i++){
			levelPanels[i].SetActive(false);
		}
	}

	[ContextMenu("BackCam")]
	public void BackCam(){

		// starting is false on the call from Start, so panel 0 only reopens on later returns; the
		// one-second delay lets it switch on after the loop below has hidden every panel.
		if(starting)
			Invoke("MainPanel", 1);

		GoToCam(0);
		MusicIsUp();

		fTarget.lookAtDrone = false;
		fTarget.lookAtCamPos = false;
		fTarget.lookAt = false;

		for(int i = 0; i < levelPanels.Length; i++){
			levelPanels[i].SetActive(false);
		}

		if(!starting)
			starting = true;

		// Gold is topped back up to 100 whenever the player returns with less.
		if(uIScript.gold < 100)
			uIScript.gold = 100;
	}

	public void GoTo_1(){
		GoToCam(1);
		gambler.betNum = 1;
		levelPanels[10].SetActive(true);
		levelPanels[1].SetActive(true);
		levelPanels[0].SetActive(false);

		thrower.SetCharacter(0);

		print("Going to 1");
	}

	public void GoTo_2(){
		GoToCam(2);
		gambler.betNum = 2;
		levelPanels[10].SetActive(true);
		levelPanels[2].SetActive(true);
		levelPanels[0].SetActive(false);

		thrower.SetCharacter(1);
	}

	public void GoTo_3(){
		GoToCam(3);
		gambler.betNum = 3;
		levelPanels[10].SetActive(true);
		levelPanels[3].SetActive(true);
		levelPanels[0].SetActive(false);

		thrower.SetCharacter(2);
	}

	public void GoTo_4(){
		GoToCam(4);
		gambler.betNum = 4;
		levelPanels[10].SetActive(true);
		levelPanels[4].SetActive(true);
		levelPanels[0].SetActive(false);

		thrower.SetCharacter(3);
	}

	public void GoTo_5(){
		GoToCam(5);
		gambler.betNum = 5;
		levelPanels[10].SetActive(true);
		levelPanels[5].SetActive(true);
		levelPanels[0].SetActive(false);

		thrower.SetCharacter(4);
	}

	public void GoTo_6(){
		GoToCam(6);
		gambler.betNum = 6;
		levelPanels[10].SetActive(true);
		levelPanels[6].SetActive(true);
		levelPanels[0].SetActive(false);

		thrower.SetCharacter(5);
	}

	public void GoTo_7(){
		GoToCam(7);
		gambler.betNum = 7;
		levelPanels[10].SetActive(true);
		levelPanels[7].SetActive(true);
		levelPanels[0].SetActive(false);

		thrower.SetCharacter(6);
	}

	public void GoTo_8(){
		GoToCam(8);
		gambler.betNum = 8;
		levelPanels[10].SetActive(true);
		levelPanels[8].SetActive(true);
		levelPanels[0].SetActive(false);

		thrower.SetCharacter(7);

		// Level 8 turns the camera toward its own camera position; BackCam clears this flag.
		fTarget.lookAtCamPos = true;
	}

	public void GoTo_9(){
		GoToCam(9);
		gambler.betNum = 9;
		levelPanels[10].SetActive(true);
		levelPanels[9].SetActive(true);
		levelPanels[0].SetActive(false);

		thrower.SetCharacter(8);

		// Level 9 turns the camera toward the drone; BackCam clears this flag as well.
		fTarget.lookAtDrone = true;
	}

	public void MusicIsUp(){
		musicUp = true;
	}
	public void MusicIsDown(){
		musicDown = true;
	}
}
