/*
 * Serializable record of a boss's current and maximum HP, plus an int isAlive field.
 */
using UnityEngine;
using System;

[Serializable]
public class PlayerPrefsData {

    public int      bossCurrentHP;
    public int      bossMaxHP;
    public int      isAlive;

}
