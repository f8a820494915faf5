/*
 * Spawns a platform every `time` seconds from a never-ending coroutine, offset up and left by a
 * random amount and randomly widened.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Script_Spawner : MonoBehaviour
{
    public GameObject platformPrefab;
    [SerializeField]
    private float time = 5;
    private float rand;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(SpawnPlatform());
    }

    IEnumerator SpawnPlatform()
    {
        while(true)
        {
            yield return new WaitForSeconds(time);
            SpawnOne();
            // Lengthens the interval by about 0.000077 s per spawn at default acceleration.
            time += Script_Calculator.acceleration/1.3f;
            // Drawn after spawning, so the first platform gets no offset; speed 0.2 gives 0 to
            // 0.6.
            rand = Random.Range(0, Script_Calculator.speed*3);
        }
        
    }
    void SpawnOne()
    {
        GameObject temp = Instantiate(platformPrefab);
        temp.transform.position = transform.position+new Vector3(-rand,rand,0);
        temp.transform.localScale = new Vector3(platformPrefab.transform.localScale.x* Random.Range(0.5f, 1.5f),1,1);
    }
}
