/*
 * An asset holding an ordered list of players assets, which playersMan reads.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
[CreateAssetMenu(fileName = "PlayersDB", menuName = "CreatePlayersDB")]
public class playersDB : ScriptableObject
{
    [SerializeField]
    public List<players> playersList = new List<players>();
}
