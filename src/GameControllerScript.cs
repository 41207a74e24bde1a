/*
 * Sets up the chosen level and runs its countdown bar. Start reads the 1-based loadlevel from
 * PlayerPrefs, activates that child of levels and moves Shephered to the matching StartLevels
 * child. It takes the level's duration from levelTime, so loadlevel must be at least 1 and within
 * those arrays. Update drains timecount, recolours and resizes lifebar, and at zero shows an ad
 * and LevelFailed and freezes time.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GameControllerScript : MonoBehaviour
{
	public float timecount;

	public float timecount2;

	public int score;

	public TextMesh highscore;

	public Camera hudcamera;

	public GameObject joystick;

	public GameObject lifebar;

	private float zeropercent;

	public float mytime;

	public float timeBarValue;

	public float totalTime;

	private float fiftypercent = 50f;

	private float thirtypercent = 30f;

	public Sprite yellowbar;

	public Sprite redbar;

	private Sprite greenbar;

	public GameObject LevelFailed;

	public GameObject LevelComplete;

	private int numberOfBags;

	public GameObject levels;

	private int currentLevel;

	public GameObject Shephered;

	public GameObject StartLevels;

	public float[] levelTime;

	private void Start()
	{
		currentLevel = PlayerPrefs.GetInt("loadlevel");
		levels.transform.GetChild(currentLevel - 1).gameObject.SetActive(true);
		Shephered.transform.position = StartLevels.transform.GetChild(currentLevel - 1).position;
		timecount2 = levelTime[currentLevel - 1];
		// The sprite set in the editor is kept as the colour for above 50 percent.
		greenbar = lifebar.GetComponent<Image>().sprite;
		joystick.SetActive(true);
		Time.timeScale = 1f;
		StartCoroutine(TimeScale());
		Debug.Log("time count 30 percent " + thirtypercent);
		StartCoroutine("TextShow");
	}

	private IEnumerator TextShow()
	{
		yield return new WaitForSeconds(1.5f);
	}

	private IEnumerator TimeScale()
	{
		yield return new WaitForSeconds(2f);
		Time.timeScale = 1f;
	}

	private void Update()
	{
		// timecount drops by 1/timecount2 per second, so from 1 it empties in timecount2 seconds.
		// With 60, after 36 seconds it is 0.4, which shows yellow.
		timecount -= Time.deltaTime * 1f / timecount2;
		// Thresholds are in percent: yellow between 30 and 50, red between 0 and 30, and the
		// starting sprite above 50. Values exactly at 30 or 50 keep the current sprite.
		if (timecount * 100f < fiftypercent && timecount * 100f > thirtypercent)
		{
			lifebar.GetComponent<Image>().sprite = yellowbar;
			Debug.Log("yellow");
		}
		else if (timecount * 100f < thirtypercent && timecount * 100f > zeropercent)
		{
			lifebar.GetComponent<Image>().sprite = redbar;
			Debug.Log("red");
		}
		else if (timecount * 100f <= zeropercent)
		{
			AdNetwork.showChartboost();
			LevelFailed.SetActive(true);
		}
		else if (timecount * 100f > fiftypercent)
		{
			lifebar.GetComponent<Image>().sprite = greenbar;
		}
		// The bar's x scale equals timecount, so its width is the fraction of time left.
		lifebar.transform.localScale = new Vector3(timecount, lifebar.transform.localScale.y, lifebar.transform.localScale.z);
		// Clamps an overshoot to zero and sets timeScale to 0, which also halts the
		// deltaTime-based drain.
		if (timecount < 0f)
		{
			timecount = 0f;
			Time.timeScale = 0f;
			Debug.Log("Time is less than 0");
		}
		if (Input.GetMouseButtonUp(0))
		{
			Ray ray = hudcamera.ScreenPointToRay(Input.mousePosition);
		}
	}
}
