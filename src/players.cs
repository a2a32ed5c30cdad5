/*
 * A ScriptableObject asset with an index and four GameObject references: left walk, stand, shoot
 * and dash.
 */
using UnityEngine;

[System.Serializable]
[CreateAssetMenu(fileName = "Players", menuName = "CreatePlayers")]
public class players : ScriptableObject
{
    [SerializeField]
    public int index;

    [SerializeField]
    public GameObject my_left_walk;

    [SerializeField]
    public GameObject my_left_stand;

    [SerializeField]
    public GameObject my_left_shoot;

    [SerializeField]
    public GameObject my_left_dash;
}
