/*
 * Looks up players assets by list position in the assigned playersDB, not by their index field.
 */
using UnityEngine;

public class playersMan : MonoBehaviour {

    public playersDB DB;

	void Start () {
		
	}
	
	void Update () {
		
	}

    public players Get(int _index)
    {
        return DB.playersList[_index];
    }

}
