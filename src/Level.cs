/*
 * Holds one level's start position and difficulty, serialized as XML fields.
 */
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
public class Level {
    public Vector3 StartPosition;
    public int DifficultyFactor;
}
