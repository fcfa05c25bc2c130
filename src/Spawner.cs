using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the background and obstacle pools and runs one spawn loop for each. Every pooled object is
/// in exactly one of the pool or active lists.
/// </summary>
public class Spawner : MonoBehaviour
{
    /// <summary>
    /// Set in Awake by the first Spawner only. A second instance does not replace it and is not
    /// destroyed.
    /// </summary>
    public static Spawner instance;

    //background item prefabs
    [Header("-------background item prefabs ----")]
    public GameObject[] listPrefabs;
    public GameObject[] listPrefabsLittle;
    public Transform prefabsParent;

    private List<GameObject> listBackgroundPool;
    private List<GameObject> listBackgroundActive;

    //obstacle item prefab
    [Header("------- obstacle item prefab----")]
    public GameObject[] listObstaclePrefabs;
    public Transform obstacleParent;

   

    private List<GameObject> listObstaclePool;
    private List<GameObject> listObstacleActive;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        listBackgroundPool = new List<GameObject>();
        listBackgroundActive = new List<GameObject>();
        listObstaclePool = new List<GameObject>();
        listObstacleActive = new List<GameObject>();

        //creating prefabs pool
        CreatePrefab();

        StartCoroutine(SpawnerBackgroundPrefab());
        StartCoroutine(SpawnerObstaclePrefab());
    }

    private void CreatePrefab()
    {
        //repeat matter array
        for(int i = 0; i < listPrefabs.Length; i++)
        {
            // Fifteen copies of each background prefab, so with three prefabs the pool holds 45
            // items plus the small ones.
            for(int j = 0; j < 15; j++)
            {
                GameObject go = Instantiate(listPrefabs[i], prefabsParent.transform);
                // Parks new copies off screen at (-12, -12) until a spawn moves them into view.
                go.transform.position = new Vector2(-12f, -12f);
                listBackgroundPool.Add(go);

            }
        }

        for(int i =0; i < listPrefabsLittle.Length; i++)
        {
            for(int j = 0; j < 5; j++)
            {
                {
                    GameObject go = Instantiate(listPrefabsLittle[i], prefabsParent.transform);
                    go.transform.position = new Vector2(-12f, -12f);
                    listBackgroundPool.Add(go);

                }
            }
        }

        //repeat obstacle prefab
        for(int i = 0; i < listObstaclePrefabs.Length; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                GameObject go = Instantiate(listObstaclePrefabs[i], obstacleParent.transform);
                // Obstacles are parked at x = 100. Once the camera passes x = 120, ObstacleHolder
                // switches them off and hands them back, and they stay in the pool once.
                go.transform.position = new Vector2(100f, -14f);
                listObstaclePool.Add(go);
                // Renamed to "prefabIndex-copyIndex", such as "2-4".
                go.name = i + "-" + j;

            }
        }
    }

    #region background prefab
    /// <summary>
    /// Spawns one background item every 0.1 to 0.2 seconds while playing. When the state is not
    /// Playing or the pool is empty, the loop ends and does not restart by itself.
    /// </summary>
    public IEnumerator SpawnerBackgroundPrefab()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 0.2f));

        if (GamePlayController.instance.gameState == Config.GameState.Playing &&
          listBackgroundPool.Count > 0)
        {
            //first random item from list
            int index = UnityEngine.Random.Range(0, listBackgroundPool.Count);
            // The item is picked at random from the pool, so the pool order does not affect what
            // appears.
            GameObject go = listBackgroundPool[index];

            //active random item
            go.SetActive(true);

            //setposition
            go.GetComponent<BackgroundItem>().SetPosition();

            //remove from pool
            RemoveBackgroundItemFromPool(go);

            //repeat 
            StartCoroutine(SpawnerBackgroundPrefab());
        }
    }
    /// <summary>
    /// Called when an item leaves the screen. Adding the same object twice would put it in the pool
    /// twice.
    /// </summary>
    public void AddBackgroundItemToPool(GameObject go)
    {
        listBackgroundActive.Remove(go);
        listBackgroundPool.Add(go);
    }

    public void RemoveBackgroundItemFromPool(GameObject go)
    {
        listBackgroundPool.Remove(go);
        listBackgroundActive.Add(go);
    }
    #endregion
    #region  obstacle prefab
    /// <summary>
    /// The integer Range has an exclusive upper bound, so the wait is 2 or 3 whole seconds. The
    /// loop stops the same way as the background loop.
    /// </summary>
    public IEnumerator SpawnerObstaclePrefab()
    {
        int random = UnityEngine.Random.Range(2, 4);
        yield return new WaitForSeconds(random);

        if (GamePlayController.instance.gameState == Config.GameState.Playing &&
            listObstaclePool.Count > 0)
        {
            //first random item from list
            int index = UnityEngine.Random.Range(0, listObstaclePool.Count);
            GameObject go = listObstaclePool[index];

            //active random item
            go.SetActive(true);

            //setposition
            go.GetComponent<ObstacleHolder>().SetPosition();

            //remove from pool
            RemoveObstacleItemFromPool(go);

            //repeat 
            StartCoroutine(SpawnerObstaclePrefab());
        }
    }
    /// <summary>
    /// Before an obstacle goes back to the pool, its children (the gems) are switched back on,
    /// because collecting a gem only deactivates the child.
    /// </summary>
    public void AddObstacleItemToPool(GameObject go)
    {
        //add coin
        if(go.tag == Config.GEM_TAG)
        {
            foreach(Transform t in go.transform)
            {
                t.gameObject.SetActive(true);
            }
        }

        // A parked copy was never taken from the pool, so it is not added again.
        if (!listObstacleActive.Remove(go))
        {
            return;
        }
        listObstaclePool.Add(go);
    }

    public void RemoveObstacleItemFromPool(GameObject go)
    {
        listObstaclePool.Remove(go);
        listObstacleActive.Add(go);
    }
    #endregion

}
