using UnityEngine;

public class StartTest : MonoBehaviour 
{
    public GameObject test;
    
    private int m_spawn_count = 0;

	public int Nums = 1;
    
	// Use this for initialization
	void Start () {       

	}

    /// <summary>
    /// Spawns the test prefab at most once, however often the button is pressed.
    /// </summary>
    public void StartTestBtn()
    {
        if (m_spawn_count > 0)
            return;
		if (test != null)
		{
			GameObject.Instantiate(test);
		    m_spawn_count++;
		}
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
