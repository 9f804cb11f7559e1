using UnityEngine;

public class Consume_Spirit : MonoBehaviour
{
    /// <summary>
    /// Set in the inspector; nothing in this script reads it.
    /// </summary>
    public GameObject consume;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
}
