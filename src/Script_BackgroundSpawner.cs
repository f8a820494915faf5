/*
 * Spawns a background star every `time` seconds from a coroutine started once in Start, whose loop
 * never exits while the object lives.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Script_BackgroundSpawner : MonoBehaviour
{
    public GameObject starPrefab;
    [SerializeField]
    private float time = 3;
    private float rand;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(GenerateBackground());
    }

    IEnumerator GenerateBackground()
    {
        while (true)
        {
            // Waiting before spawning means the first star appears only after `time` seconds.
            yield return new WaitForSeconds(time);
            SpawnStar();
        }

    }
    void SpawnStar()
    {
        GameObject temp = Instantiate(starPrefab);
        temp.transform.position = new Vector3(transform.position.x, Random.Range(-5f, 16f), 0);
        rand = Random.Range(0.01f, 0.5f);
        // Reusing one rand on every axis keeps stars uniformly scaled.
        temp.transform.localScale = new Vector3(rand, rand, rand);
        temp.transform.rotation = Quaternion.Euler(0, 0, Random.Range(0f, 45f));
    }
}
