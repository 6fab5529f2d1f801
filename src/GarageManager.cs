using System;
using UnityEngine;

public class GarageManager : MonoBehaviour
{
    public static GarageManager Instance;

    // Each car model prefab is named by its car's id.
    public GameObject[] carLODs;

    void Awake()
    {
        Instance = this;
    }

    public GameObject GetCarLOD(string id)
    {
        return Array.Find(carLODs, lod => lod.name == id);
    }
}
