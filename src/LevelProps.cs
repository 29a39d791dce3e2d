/*
 * Holds the prefab arrays and spawn-point parents that GameAssets indexes and instantiates from;
 * cargo keeps the spawned cargo instance.
 */
using UnityEngine;

[System.Serializable]
public class LevelProps {
   public GameObject[] _Players;
   public GameObject[] _Enemy;   
   public GameObject[] _LevelAssets;
   public GameObject[] _ParkingAssets;
   public GameObject[] _Cargo;
   public GameObject _EnemyPostion;
   public GameObject _PlayersPosition;
   public GameObject _LevelAssetsPosition;
   public GameObject _ParkingAssetsPosition;
   public GameObject cargo;
}
