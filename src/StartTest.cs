using UnityEngine;

public class StartTest : MonoBehaviour 
{
    public GameObject test;
    
    private int i = 0;

	public int Nums = 1;
    
	// Use this for initialization
	void Start () {       

	}

    /// <summary>
    /// Spawns the test prefab at most once, however often the button is pressed.
    /// </summary>
    public void StartTestBtn()
    {
        // i counts spawns, so later presses return here.
        if (i > 0)
            return;
		if (test != null)
		{
			GameObject.Instantiate(test);
		    i++;
		}
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
