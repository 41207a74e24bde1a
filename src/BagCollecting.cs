/*
 * Counts grain sacks the dog brings into this trigger and finishes the level when the count
 * reaches that level's target. On entry of a "GermanShephered"-tagged collider while the dog still
 * carries a child named "GrainSack", the sack is moved under Placement and the score rises by 50.
 * The dog's IsAlreadyCollided flag is cleared and the Arrow index is advanced. On completion an
 * interstitial ad is shown and the levelCompleted object is activated.
 */
using UnityEngine;
using UnityEngine.UI;

public class BagCollecting : MonoBehaviour {
	public GameObject Arrowpoint;
	GameObject jaw;
	GameObject Grainsack;
	public GameObject Placement;
    public GameObject Germanshephered;
	public int numberOfBags;
	public bool islevelCompleted;
    public GameObject levelCompleted;
	public int i;
    private int currentLevel;
	public Text scoreText;
	public int score;
	public Text finalScoreText;
	public int finalScore;
	/// <summary>
	/// Indexed by level minus one, so level 1 uses element 0. A level of 0, or one beyond the
	/// array, throws here.
	/// </summary>
	public int[] levelBags;
    //counts level completions to alternate between the two ad networks
    public static int showAds = 2;
    
	// Use this for initialization
	void Start () {
        jaw = GameObject.Find("/First Person Controller/GermanShephered/GrainSack");
}
	
	// Update is called once per frame
	void Update () {

	}

	void OnCollisionEnter (Collision collision)
	{
		Debug.Log (" = Start Name of Collision = " + collider.gameObject.tag);
	}
	void OnTriggerEnter(Collider collider)
	{
		if(collider.gameObject.tag =="GermanShephered" && Germanshephered.transform.Find("GrainSack") != null)
		{
            Debug.Log(Germanshephered.transform.Find("GrainSack").gameObject+" = Start Name of Collider = " + collider.gameObject.tag);
            // Moving the sack out from under the dog means a later trigger finds no "GrainSack"
            // child until another sack is picked up, so one sack is counted once.
            Grainsack=Germanshephered.transform.Find("GrainSack").gameObject;
			Grainsack.transform.parent= Placement.transform;
			score = score + 50;
			PlayerPrefs.SetInt ("score", score);
			scoreText.text =PlayerPrefs.GetInt ("score").ToString ();
            Germanshephered.transform.GetComponent<DogCollider>().IsAlreadyCollided = false;
			Arrowpoint.transform.GetComponent<Arrow> ().i = Arrowpoint.transform.GetComponent<Arrow> ().i + 1;
            currentLevel = PlayerPrefs.GetInt("loadlevel");
            numberOfBags = numberOfBags + 1;
            Debug.Log("level completed up");
            // Exact match only, for example with levelBags {3, 5} level 2 completes on the fifth
            // sack. The count is not reset here.
            if (numberOfBags==levelBags[currentLevel-1])
            {
                islevelCompleted = true;
            }
            if (islevelCompleted)
            {
                islevelCompleted = false;
                //show an ad on every level completion, alternating networks
                if ((showAds % 2) == 0)
                {
                    AdNetwork.showAdMobInterstitial();
                }
                else
                {
                    HZInterstitialAd.show(string.Empty);
                }
                showAds++;
                Debug.Log("level completed");
                finalScore = score;
                finalScoreText.text = finalScore.ToString();
                levelCompleted.gameObject.SetActive(true);
            }
		}
	}
}
