/*
 * Fills the board at start. Two coroutines run side by side, one placing spheres along z = 0 and
 * the other along z = -2, while isSpawning tells score.cs to wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class spawning : MonoBehaviour
{
    public GameObject spherePrefab;
    private int i = 0;
    private int w = 0;
    public bool isSpawning = false;
    private Coroutine spawnblack;
    private Coroutine spawnwhite;

    private void Start()
    {
        StartSpawning();
    }

    void Update()
    {
        if (i <= -12 && w <= -12 && isSpawning)
        {
            StopSpawning();
        }
    }
    void StartSpawning()
    {
        if (!isSpawning)
        {
            spawnblack = StartCoroutine(Spawningblack());
            spawnwhite = StartCoroutine(Spawningwhite());
        }
    }

    IEnumerator Spawningblack()
    {
        isSpawning = true;
        // Each pass places four spheres 0.02 s apart at one x, then steps x by -2. So x takes 0,
        // -2, ..., -10 and the loop ends at -12.
        while (i > -12)
        {
            for (int j = 0; j < 4; j++)
            {
                Vector3 spawnPosition = new Vector3(i, 1, 0);
                Instantiate(spherePrefab, spawnPosition, Quaternion.identity);
                yield return new WaitForSeconds(0.02f);
            }
            i -= 2;
        }
        // Whichever coroutine leaves its loop first stops both coroutines through StopSpawning and
        // clears isSpawning.
        StopSpawning();
    }

    IEnumerator Spawningwhite()
    {
        isSpawning = true;
        while (w > -12)
        {
            for (int j = 0; j < 4; j++)
            {
                Vector3 spawnPosition = new Vector3(w, 1, -2);
                Instantiate(spherePrefab, spawnPosition, Quaternion.identity);
                yield return new WaitForSeconds(0.02f);
            }
            w -= 2;
        }
        StopSpawning();
    }
    void StopSpawning()
    {
        // The isSpawning guard makes any later call do nothing.
        if (isSpawning)
        {
            if (spawnwhite != null)
            {
                StopCoroutine(spawnwhite);
                spawnwhite = null;
            }
            if (spawnblack != null)
            {
                StopCoroutine(spawnblack);
                spawnblack = null;
            }
            isSpawning = false;
        }
    }
}
