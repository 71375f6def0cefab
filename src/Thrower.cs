/*
 * Runs one throw turn for the player and one for the CPU. The chosen character is rotated by
 * button flags or CPU timers, and the sliders supply the forces. Launch swaps the character for a
 * ragdoll clone and ApplyForce pushes it. Two seconds later, speed checks start, and once the body
 * comes to rest the turn ends. Pain is totalled through AddPain and saved per side. After the CPU
 * turn, CompareScore asks the Gambler for a win, loss or tie.
 */
using UnityEngine;
using UnityEngine.UI;

public class Thrower : MonoBehaviour {

	public bool left;
	public bool right;
	public bool thrown;
	public bool ended;
	public bool canThrow;
	public bool measureSpeed;
	public bool roundIsOn;
	public bool isCPU;
	public bool cpuLeft;
	public bool cpuRight;
	public bool hasAds;

	public float speed = 2f ;
	public float fwdForce = 500f;
	public float upForce = 100f;
	public float pain;
	public float CPUTimerLeft;
	public float CPUTimerRight;
	public float roundTimer;

	public int characterNum;
	public int hits;
	/// <summary>
	/// AddPain scales each hit by this, so 0.37 adds 37.
	/// </summary>
	int multiplier = 100;
	int painInt;

	public GameObject[] n_Player;
	public GameObject rb_Player;
	public GameObject btns;
	public GameObject mainMenuPanel;
	public GameObject painPanel;
	public GameObject endPanel;
	public GameObject chartBoost;
	public GameObject clone;
	public GameObject disapearEffect;

	public Rigidbody rbToThrow;
	public Director director;
	public Slider powerValue;
	public Slider upPowerValue;
	public Text hitText;
	public Text painText;

	public FollowTarget fTarget;
	public Vector3[] followCamPositions; 
	public Gambler gambler;

	public Vector3 currentRot;
	// Use this for initialization
	void Start () {

		btns.SetActive(false);
		mainMenuPanel.SetActive(true);

		if(hasAds)
		{
			// GameObject.Find returns null when no object has this name, and then reading
			// .gameObject throws.
			chartBoost = GameObject.Find("ChartboostPersistentObject").gameObject;
		}


	}


	/// <summary>
	/// Both sliders go back to 5, and the character is restored to the rotation saved in
	/// currentRot.
	/// </summary>
	public void ResetCPU()
	{

		isCPU = false;
		cpuLeft = false;
		cpuRight = false;
		powerValue.value = 5;
		upPowerValue.value = 5;
		CharacterOff();
		n_Player[characterNum].transform.eulerAngles = currentRot;
		fTarget.lookAt = false;
	}


	void Update () 
	{

		// The CPU turns one way until CPUTimerLeft runs out, then the other way until
		// CPUTimerRight runs out. Only then are the slider values copied into the forces. For
		// example, with 1.5 in CPUTimerLeft it turns for about 1.5 seconds at speed degrees per
		// second. The timers are only counted down in this class.
		if(isCPU)
		{
			if(!cpuLeft)
			{
				CPUTimerLeft -= 1 * Time.deltaTime;
				n_Player[characterNum].transform.Rotate(Vector3.up * speed* Time.deltaTime);

				if(CPUTimerLeft <= 0)
				{

					CPUTimerLeft = 0;
					cpuLeft = true;
					cpuRight = true;
				}
			}

			if(cpuRight)
			{
				CPUTimerRight -= 1 * Time.deltaTime;
				n_Player[characterNum].transform.Rotate(Vector3.down * speed* Time.deltaTime);

				if(CPUTimerRight <= 0)
				{
					CPUTimerRight = 0;
					cpuRight = false;

					fwdForce = powerValue.value;
					upForce = upPowerValue.value;
					// The launch fires two seconds later; Launch returns at once if a throw is
					// already under way.
					Invoke("Launch",2);
					gambler.TurnClockPanelOff();

				}
			}

			if(measureSpeed && isCPU)
			{
				// measureSpeed only turns on two seconds after the forces are applied, so the body
				// at rest before launch does not end the turn.
				if(rbToThrow.velocity.sqrMagnitude <= 0)
				{
					measureSpeed = false;
					SaveCPUScore();
					print("AI STOPED MOVING");
					Invoke("EndCPUTurn",3);

				}
			}
		}


		if(canThrow && !isCPU)
		{
			// Before the throw the sliders feed the forces every frame, so the last values set
			// before Launch are the ones used.
			if(!thrown){fwdForce = powerValue.value;}
			if(!thrown){upForce = upPowerValue.value;}

			if(left && !thrown)
			{
				n_Player[characterNum].transform.Rotate(Vector3.up * speed* Time.deltaTime);
			}
			
			if(right && !thrown)
			{
				n_Player[characterNum].transform.Rotate(Vector3.down * speed* Time.deltaTime);
			}
		}

		if(thrown && measureSpeed && !isCPU)
		{
			if(rbToThrow.velocity.sqrMagnitude <= 0)
			{
				measureSpeed = false;
				print("PLAYER STOPED MOVING");
				Invoke("EndTurn",3);
			}
		}
	}

	public void Launch()
	{

		if(thrown)
			return;

		// The clone takes the pose of the visible character, which is hidden next. The rigidbody
		// that gets the forces is then found by the "MainRB" tag.
		clone = Instantiate(rb_Player,n_Player[characterNum].transform.position,n_Player[characterNum].transform.rotation);
		n_Player[characterNum].SetActive(false);
		rbToThrow = GameObject.FindGameObjectWithTag("MainRB").GetComponent<Rigidbody>();
		btns.SetActive(false);

		// thrown is set at once, so a second Launch call returns early while the delayed
		// ApplyForce is still pending.
		Invoke("ApplyForce",0.01f);
		thrown = true;
		painPanel.SetActive(true);
	}



	[ContextMenu ("ApplyForce")]
	public void ApplyForce()
	{
		// Both pushes are impulses along the body's own axes, so the throw follows the character's
		// facing.
		rbToThrow.AddRelativeForce(Vector3.up * upForce ,ForceMode.Impulse);
		rbToThrow.AddRelativeForce(Vector3.forward * fwdForce,ForceMode.Impulse);
		fTarget.target = rbToThrow.transform;
		fTarget.canFollow = true;
		fTarget.targetNum = characterNum;

		// Characters 0 to 8 use the camera offset at the same index. Characters 7 and 8 also
		// switch the camera's look-at flags. Any other number keeps the previous offset.
		if(characterNum == 0)
		{
			fTarget.offset = followCamPositions[0];
		}

		if(characterNum == 1)
		{
			fTarget.offset = followCamPositions[1];
		}


		if(characterNum == 2)
		{
			fTarget.offset = followCamPositions[2];
		}


		if(characterNum == 3)
		{
			fTarget.offset = followCamPositions[3];
		}

		if(characterNum == 4)
		{
			fTarget.offset = followCamPositions[4];
		}


		if(characterNum == 5)
		{
			fTarget.offset = followCamPositions[5];
		}


		if(characterNum == 6)
		{
			fTarget.offset = followCamPositions[6];
		}


		if(characterNum == 7)
		{
			fTarget.offset = followCamPositions[7];
			fTarget.lookAtCamPos = false;
			fTarget.lookAt = true;
		}


		if(characterNum == 8)
		{
			fTarget.offset = followCamPositions[8];
			fTarget.lookAtCamPos = false;
			fTarget.lookAt = true;
			fTarget.lookAtDrone = false;
		}



		Invoke("StartMeasuring",2);
	}


	public void AddHit()
	{

		hits++;
		hitText.text = hits.ToString();



	}

	/// <summary>
	/// pain keeps fractions, while painInt truncates them: totals of 0.129 and 0.2 give 32.9 pain
	/// and show "32".
	/// </summary>
	public void AddPain(float pn)
	{
		pn = pn * multiplier;
		pain += pn;
		painInt = (int) pain;
		painText.text = painInt.ToString();

		
	}


	public void MoveLeft()

	{
		left = true;
	}


	/// <summary>
	/// Clears both directions, so releasing either button stops any turning.
	/// </summary>
	public void StopLeft()
	{
		left = false;
		right = false;
	}



	public void MoveRight()

	{
		right = true;
	}


	public void StopRight()
	{
		right = false;
		left = false;
	}



	public void SaveScore()
	{
		PlayerPrefs.SetInt("MyPain",painInt);
		fTarget.lookAt = false;
	}


	/// <summary>
	/// Runs in the CPU turn after the player's score was saved by EndTurn, so CompareScore reads
	/// both values.
	/// </summary>
	public void SaveCPUScore()
	{
		PlayerPrefs.SetInt("CPUPain",painInt);
		CompareScore();
		fTarget.lookAt = false;
	}




	/// <summary>
	/// GetInt returns 0 for missing keys, and the three branches cover every pair of values.
	/// </summary>
	public void CompareScore()
	{

		int myPlayerPain = PlayerPrefs.GetInt("MyPain");
		int ohterPlayerPain = PlayerPrefs.GetInt("CPUPain");


		if(myPlayerPain > ohterPlayerPain)
		{

			print("I won");
			gambler.YouWon();

		}

		else if(myPlayerPain < ohterPlayerPain)
		{

			print("I lost");
			gambler.YouLost();
			
		}

		else if(myPlayerPain == ohterPlayerPain)
		{

			print("Its a Tie");
			gambler.ATie();
			
		}



	}



	[ContextMenu ("SetCharacter1")]
	public void SetCharacter1()
	{

		SetCharacter(0);

	}



	/// <summary>
	/// Saves the old character's rotation first, because CharacterOff writes currentRot back onto
	/// that same character.
	/// </summary>
	public void SetCharacter(int chr)
	{
		currentRot = n_Player[characterNum].transform.eulerAngles;
		CharacterOff();
		characterNum = chr;
		n_Player[characterNum].SetActive(true);

	}


	/// <summary>
	/// Returns the round to its pre-throw state. The pain totals, throw flags, panels and camera
	/// following are reset, and any clone is removed.
	/// </summary>
	public void CharacterOff()
	{
		pain = 0;
		painInt = 0;

		thrown = false;
		canThrow = false;
		btns.SetActive(false);
		painPanel.SetActive(false);
		fTarget.canFollow = false;

		n_Player[characterNum].SetActive(false);
		n_Player[characterNum].transform.eulerAngles = currentRot;



		// The effect is placed at the ragdoll body's position before the clone is destroyed. This
		// relies on rbToThrow still being set.
		if(clone != null)
		{
			disapearEffect.transform.position = rbToThrow.position;
			disapearEffect.SetActive(true);
			Destroy(clone);
		}

		rbToThrow = null;
	}

	public void DisapearNow()
	{

		disapearEffect.transform.position = rbToThrow.position;
		disapearEffect.SetActive(true);
		Destroy(clone);
	}


	/// <summary>
	/// Opens the throw: turning and slider input take effect in Update, and the level display is
	/// switched off.
	/// </summary>
	public void CanNowThrow()
	{
		canThrow = true;
		btns.SetActive(true);
		director.LevelsOff();
		gambler.aSource.clip = gambler.moneySound;
		gambler.aSource.Play();
	}


	public void BackToMenu()
	{
		CharacterOff();

		director.BackCam();
	}


	public void StartMeasuring()
	{

		measureSpeed = true;
	}



	/// <summary>
	/// SaveScore must come before CharacterOff, because CharacterOff sets painInt to 0.
	/// </summary>
	public void EndTurn()
	{

		SaveScore();
		gambler.CPUTurn();
		CharacterOff();
	}

	public void EndCPUTurn()
	{


		// Only hands the end of the match to the Gambler; the score was already compared in
		// SaveCPUScore.
		gambler.SumUp();
	}


	/// <summary>
	/// The end panel opens only on the player's turn.
	/// </summary>
	public void Ended()
	{
		roundTimer = 10;
		roundIsOn = false;
		if(!isCPU)
		{
			endPanel.SetActive(true);

		}
	}
}
