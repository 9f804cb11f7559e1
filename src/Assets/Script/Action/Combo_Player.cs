using UnityEngine;

public class Combo_Player : MonoBehaviour {

	public bool end { set;get;}

    /// <summary>
    /// Disabling marks the combo ended; nothing here sets end back to false.
    /// </summary>
    void OnDisable()
    {
        end = true;
    }

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}
}
