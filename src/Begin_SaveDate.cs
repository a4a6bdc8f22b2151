/*
 * Asset holding the starting values that SaveAndLoad copies into a brand-new save file. It also
 * holds the version number that loaded saves are compared against.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

[CreateAssetMenu(fileName = "savedate", menuName = "savedate")]
public class Begin_SaveDate : ScriptableObject
{
    /// <summary>
    /// Read by index alongside values, so keys needs at least values.Count entries with no repeats,
    /// because Dictionary.Add throws on a duplicate key.
    /// </summary>
    public List<int> keys;
    public List<int> values;
    public OneCharacter playerV;
    public int haveDots;
    public int[] skillLevels;
    public int sceneIndex;
    public int[] activeDiary;
    public bool[] oneTime;
    public int[] inlaySpars;
    public float versions;
}
