/*
 * Counts down between waves and starts a coroutine for each one, spawning enemies 0.2 seconds
 * apart at the spawn point. The first wave starts after 2 seconds, later ones every
 * TimeBetweenWaves seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
public class WaveSpawner : MonoBehaviour
{
    public Transform EnemyPrefab;
    public Transform SpawnPoint;

    public float TimeBetweenWaves = 5;
    private float countDown = 2f;

    private int waveIndex = 0;

    public TextMeshProUGUI waveCountdownText;

    private void Update()
    {
        if (countDown <= 0f)
        {
            StartCoroutine(SpawnWave(waveIndex));
            countDown = TimeBetweenWaves;
        }

        countDown -= Time.deltaTime;
        waveCountdownText.text = Mathf.Round(countDown).ToString();
    }
    IEnumerator SpawnWave(int waves)
    {
        // The counter rises before the loop, so the first wave spawns 1 enemy and the third spawns
        // 3.
        waveIndex++;

        for (int i = 0; i < waveIndex; i++)
        {
            SpawnEnemy();
            yield return new WaitForSeconds(0.2f);
        }
    }

    void SpawnEnemy()
    {
        Instantiate(EnemyPrefab, SpawnPoint.position, SpawnPoint.rotation);
    }
}
