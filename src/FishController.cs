/*
 * Spawns a column of fish prefabs in world space and keeps them in Spawned so they can be cleared
 * or trimmed later. Start runs SpawnFish once and then registers the first controller as the
 * static instance. ClearFish destroys the whole batch and spawns a fresh one, while
 * CleanTheUnreachedZone destroys only the fish below a given y. For each loop index, SpawnFish
 * picks a depth band from the index and a rarity tier from a 0–99 roll. It then instantiates a
 * random prefab from the matching array at a y that grows more negative as the index rises.
 */
using UnityEngine;
using System.Collections.Generic;

public class FishController : MonoBehaviour
{

    /// <summary>
    /// Prefab pools per rarity tier and depth band. The number in the name is the band of SpawnFish
    /// loop indices it serves: the 30 arrays serve indices 0–30, the 40 arrays serve 31–40, and so
    /// on, with the 70 arrays also serving 71–100. Each array needs at least one element, because
    /// an empty array makes Random.Range(0, 0) return 0 and the index lookup fails.
    /// </summary>
    public GameObject[] Normal30;
    public GameObject[] Rare30;
    public GameObject[] Shiny30;
    public GameObject[] Normal40;
    public GameObject[] Rare40;
    public GameObject[] Shiny40;
    public GameObject[] Normal50;
    public GameObject[] Rare50;
    public GameObject[] Shiny50;
    public GameObject[] Normal60;
    public GameObject[] Rare60;
    public GameObject[] Shiny60;
    public GameObject[] Normal70;
    public GameObject[] Rare70;
    public GameObject[] Shiny70;


    /// <summary>
    /// Upper bound of the per-fish spacing factor. SpawnFish rolls randomY between -1 and this
    /// value, so with the default -3 each fish's y is its index times a factor in [-3, -1], plus a
    /// band offset.
    /// </summary>
    public float maxY = -3;
    /// <summary>
    /// Every fish created by SpawnFish, in spawn order; ClearFish destroys them and empties the
    /// list before respawning.
    /// </summary>
    public List<GameObject> Spawned = new List<GameObject>();

    /// <summary>
    /// Loop count for SpawnFish. Only indices 0 to 100 fall into a depth band, so with the default
    /// 900 the remaining iterations roll random values but instantiate nothing.
    /// </summary>
    public int qty = 900;
    /// <summary>
    /// Must be assigned before Start, because SpawnFish logs move.depth first and a null reference
    /// throws before any fish spawns.
    /// </summary>
    public MoveScript move;

    /// <summary>
    /// Set to the first controller whose Start ran, giving other scripts a static way to reach it.
    /// </summary>
    public static FishController instance;

    /// <summary>
    /// Scratch values overwritten on every SpawnFish iteration; only SpawnFish reads them.
    /// </summary>
    private int randomIndex;
    private float randomX;
    private float randomY;
    private int randomRate;

    // Use this for initialization
    void Start()
    {
        // Spawning happens before the singleton check, so a second controller still instantiates
        // its own batch before its component is destroyed.
        SpawnFish();

        if (instance == null)
        {
            instance = this;
        }
        else
        {
            // Destroy(this) removes only this component; the GameObject and any fish it already
            // spawned stay in the scene.
            Destroy(this);
        }
    }

    /// <summary>
    /// Destroys each tracked fish whose world y is below throwDepth. For example, throwDepth -40
    /// removes a fish at y -55 and keeps one at -30. The destroyed entries stay in Spawned;
    /// ClearFish is what empties the list.
    /// </summary>
    public void CleanTheUnreachedZone(float throwDepth)
    {
        for (int j = 0; j < Spawned.Count; j++)
        {
            if (Spawned[j].transform.position.y < throwDepth) 
            {
                Destroy(Spawned[j]);
            }
        }
    }

    /// <summary>
    /// Destroys every tracked fish, empties the list, then spawns a new batch, so afterwards the
    /// list holds just the new batch.
    /// </summary>
    public void ClearFish()
    {
        foreach(GameObject fish in Spawned)
        {
            Destroy(fish);
        }

        Spawned.Clear();
        SpawnFish();
    }

    public void SpawnFish()
    {
        Debug.Log(move.depth);
        // Each index i is one fish slot. The index picks the band and also scales the y position,
        // so higher indices sit deeper.
        for (int i = 0; i < qty; i++) {

            // The integer overload of Random.Range excludes the max, so the roll is 0–99. A roll
            // of 0–5 gives shiny (6%), 6–25 gives rare (20%) and 26–99 gives normal (74%). The <=
            // 100 test in each last branch therefore always holds once the first two fail.
            randomRate = Random.Range(0, 100);
            // Horizontal spread in world x, between -2 and 2.
            randomX = Random.Range(-2f, 2f);
            // maxY is a float, so the float overload is used and the result lies between maxY and
            // -1, for example -3 to -1 with the default.
            randomY = Random.Range(-1, maxY);

            //Depth 30
            if (i <= 30)
            {
                // The band for i 0–30 (31 slots) uses offset -10. For example, i 10 with randomY
                // -2 lands at 10 * -2 - 10 = -30, and i 0 always lands at -10.
                if (randomRate <= 5)
                {
                    randomIndex = Random.Range(0, Shiny30.Length);
                    // Spawned with the controller's rotation. Every branch adds the new object to
                    // Spawned so that ClearFish and CleanTheUnreachedZone can reach it.
                    GameObject spawn = Instantiate(Shiny30[randomIndex], new Vector3(randomX, (i * randomY) - 10, 0), transform.rotation);
                    Spawned.Add(spawn);
                }
                else if (randomRate <= 25 && randomRate > 5)
                {
                    randomIndex = Random.Range(0, Rare30.Length);
                    GameObject spawn =Instantiate(Rare30[randomIndex], new Vector3(randomX, (i * randomY) - 10, 0), transform.rotation);
                    Spawned.Add(spawn);
                }
                else if (randomRate <= 100 && randomRate > 25)
                {
                    randomIndex = Random.Range(0, Normal30.Length);
                    GameObject spawn = Instantiate(Normal30[randomIndex], new Vector3(randomX, (i * randomY) - 10, 0), transform.rotation);
                    Spawned.Add(spawn);
                }
            }
            //Depth 40
            else if (i <= 40 && i > 30)
            {
                // Indices 31–40 shift by -15; for example, i 35 with randomY -2 gives y -85.
                if (randomRate <= 5)
                {
                    randomIndex = Random.Range(0, Shiny40.Length);
                    GameObject spawn = Instantiate(Shiny40[randomIndex], new Vector3(randomX, (i * randomY) - 15, 0), transform.rotation);
                    Spawned.Add(spawn);
                }
                else if (randomRate <= 25 && randomRate > 5)
                {
                    randomIndex = Random.Range(0, Rare40.Length);
                    GameObject spawn = Instantiate(Rare40[randomIndex], new Vector3(randomX, (i * randomY) - 15, 0), transform.rotation);
                    Spawned.Add(spawn);
                }
                else if (randomRate <= 100 && randomRate > 25)
                {
                    randomIndex = Random.Range(0, Normal40.Length);
                    GameObject spawn = Instantiate(Normal40[randomIndex], new Vector3(randomX, (i * randomY) - 15, 0), transform.rotation);
                    Spawned.Add(spawn);
                }
            }

            //Depth 50
            else if (i <= 50 && i > 40) 
            {
                // Indices 41–50 shift by -20.
                if (randomRate <= 5)
                {
                    randomIndex = Random.Range(0, Shiny50.Length);
                    GameObject spawn = Instantiate(Shiny50[randomIndex], new Vector3(randomX, (i * randomY) - 20, 0), transform.rotation);
                    Spawned.Add(spawn);
                }
                else if (randomRate <= 25 && randomRate > 5)
                {
                    randomIndex = Random.Range(0, Rare50.Length);
                    GameObject spawn = Instantiate(Rare50[randomIndex], new Vector3(randomX, (i * randomY) - 20, 0), transform.rotation);
                    Spawned.Add(spawn);
                }
                else if (randomRate <= 100 && randomRate > 25)
                {
                    randomIndex = Random.Range(0, Normal50.Length);
                    GameObject spawn = Instantiate(Normal50[randomIndex], new Vector3(randomX, (i * randomY) - 20, 0), transform.rotation);
                    Spawned.Add(spawn);
                }    
            }

            //Depth 60
            else if (i <= 60 && i > 50)
            {
                // Indices 51–60 shift by -25.
                if (randomRate <= 5)
                {
                    randomIndex = Random.Range(0, Shiny60.Length);
                    GameObject spawn = Instantiate(Shiny60[randomIndex], new Vector3(randomX, (i * randomY) - 25, 0), transform.rotation);
                    Spawned.Add(spawn);
                }
                else if (randomRate <= 25 && randomRate > 5)
                {
                    randomIndex = Random.Range(0, Rare60.Length);
                    GameObject spawn = Instantiate(Rare60[randomIndex], new Vector3(randomX, (i * randomY) - 25, 0), transform.rotation);
                    Spawned.Add(spawn);
                }
                else if (randomRate <= 100 && randomRate > 25)
                {
                    randomIndex = Random.Range(0, Normal60.Length);
                    GameObject spawn = Instantiate(Normal60[randomIndex], new Vector3(randomX, (i * randomY) - 25, 0), transform.rotation);
                    Spawned.Add(spawn);
                }
            }

            //Depth 70
            else if (i <= 70 && i > 60)
            {
                // Indices 61–70 shift by -30; for example, i 70 with randomY -3 gives -240.
                if (randomRate <= 5)
                {
                    randomIndex = Random.Range(0, Shiny70.Length);
                    GameObject spawn = Instantiate(Shiny70[randomIndex], new Vector3(randomX, (i * randomY) - 30, 0), transform.rotation);
                    Spawned.Add(spawn);
                }
                else if (randomRate <= 25 && randomRate > 5)
                {
                    randomIndex = Random.Range(0, Rare70.Length);
                    GameObject spawn = Instantiate(Rare70[randomIndex], new Vector3(randomX, (i * randomY) - 30, 0), transform.rotation);
                    Spawned.Add(spawn);
                }
                else if (randomRate <= 100 && randomRate > 25)
                {
                    randomIndex = Random.Range(0, Normal70.Length);
                    GameObject spawn = Instantiate(Normal70[randomIndex], new Vector3(randomX, (i * randomY) - 30, 0), transform.rotation);
                    Spawned.Add(spawn);
                }
            }

            //Depth 80
            else if (i <= 80 && i > 70)
            {
                // Indices 71–80, like 81–90 and 91–100 below, reuse the 70 pools and the -30
                // offset, so only the index itself pushes these fish deeper.
                if (randomRate <= 5)
                {
                    randomIndex = Random.Range(0, Shiny70.Length);
                    GameObject spawn = Instantiate(Shiny70[randomIndex], new Vector3(randomX, (i * randomY) - 30, 0), transform.rotation);
                    Spawned.Add(spawn);
                }
                else if (randomRate <= 25 && randomRate > 5)
                {
                    randomIndex = Random.Range(0, Rare70.Length);
                    GameObject spawn = Instantiate(Rare70[randomIndex], new Vector3(randomX, (i * randomY) - 30, 0), transform.rotation);
                    Spawned.Add(spawn);
                }
                else if (randomRate <= 100 && randomRate > 25)
                {
                    randomIndex = Random.Range(0, Normal70.Length);
                    GameObject spawn = Instantiate(Normal70[randomIndex], new Vector3(randomX, (i * randomY) - 30, 0), transform.rotation);
                    Spawned.Add(spawn);
                }
            }

            //Depth 90
            else if (i <= 90 && i > 80)
            {
                if (randomRate <= 5)
                {
                    randomIndex = Random.Range(0, Shiny70.Length);
                    GameObject spawn = Instantiate(Shiny70[randomIndex], new Vector3(randomX, (i * randomY) - 30, 0), transform.rotation);
                    Spawned.Add(spawn);
                }
                else if (randomRate <= 25 && randomRate > 5)
                {
                    randomIndex = Random.Range(0, Rare70.Length);
                    GameObject spawn = Instantiate(Rare70[randomIndex], new Vector3(randomX, (i * randomY) - 30, 0), transform.rotation);
                    Spawned.Add(spawn);
                }
                else if (randomRate <= 100 && randomRate > 25)
                {
                    randomIndex = Random.Range(0, Normal70.Length);
                    GameObject spawn = Instantiate(Normal70[randomIndex], new Vector3(randomX, (i * randomY) - 30, 0), transform.rotation);
                    Spawned.Add(spawn);
                }
            }

            //Depth 100
            else if (i <= 100 && i > 90)
            {
                // Last band; any index above 100 matches no branch.
                if (randomRate <= 5)
                {
                    randomIndex = Random.Range(0, Shiny70.Length);
                    GameObject spawn = Instantiate(Shiny70[randomIndex], new Vector3(randomX, (i * randomY) - 30, 0), transform.rotation);
                    Spawned.Add(spawn);
                }
                else if (randomRate <= 25 && randomRate > 5)
                {
                    randomIndex = Random.Range(0, Rare70.Length);
                    GameObject spawn = Instantiate(Rare70[randomIndex], new Vector3(randomX, (i * randomY) - 30, 0), transform.rotation);
                    Spawned.Add(spawn);
                }
                else if (randomRate <= 100 && randomRate > 25)
                {
                    randomIndex = Random.Range(0, Normal70.Length);
                    GameObject spawn = Instantiate(Normal70[randomIndex], new Vector3(randomX, (i * randomY) - 30, 0), transform.rotation);
                    Spawned.Add(spawn);
                }
            }
        }
    }
}
