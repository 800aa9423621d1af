/*
 * Spawns a random obstacle prefab on a timer, and the interval shrinks by 2% after each spawn
 * until it reaches one second. Most obstacles appear at this object's position, raised by a random
 * height between the UpYPos and DownYPos markers. Index 9 is offset by XPosRock's x and UpYPos's
 * y, and index 10 appears on only about one spawn in four.
 */
using UnityEngine;

public class SpawnerScript : MonoBehaviour
{

    public Transform[] obstaclePrefabs;
    public float spawnRate = 4;
    private int obstacleIndex;
    /// <summary>
    /// nextTime starts at 0, so the first obstacle spawns on the first frame.
    /// </summary>
    private float nextTime;
    public Transform UpYPos;
    public Transform DownYPos;
    public Transform XPosRock;



    void Update()
    {
      
        if (nextTime < Time.time)
        {

            SpawnObstacle();
            nextTime = Time.time + spawnRate;
            // Starting from 4, the interval goes to 3.92, then 3.8416, and so on. After about 69
            // spawns, 4 * 0.98^n drops below 1, and the clamp then holds it at 1.
            spawnRate *= 0.98f;
            spawnRate = Mathf.Clamp(spawnRate, 1, 99);  // clamp spawnRate to a minimum of 1 second and a maximum of 99 seconds
        }



    }
    void SpawnObstacle()
    {
        // The integer Random.Range excludes its maximum, so any index from 0 to Length-1 can be
        // picked. An index above 10 matches no case and spawns nothing.
        obstacleIndex = Random.Range(0, obstaclePrefabs.Length);
          
        // The chosen height is added to this object's y as an offset, not used as an absolute y.
        float randomHeight = Random.Range(UpYPos.position.y, DownYPos.position.y);
      

        Vector3 thisPosition = this.transform.position + new Vector3(0, randomHeight, 0);
    
     
        switch (obstacleIndex)
        {
            case 0:
                Instantiate(obstaclePrefabs[0], thisPosition, Quaternion.identity);
                break;
            case 1:
                Instantiate(obstaclePrefabs[1], thisPosition, Quaternion.identity);
         
                break;
            case 2:
                Instantiate(obstaclePrefabs[2], thisPosition, Quaternion.identity);
                
                break;
            case 3:
                Instantiate(obstaclePrefabs[3], thisPosition, Quaternion.identity);
                break;
            case 4:
                Instantiate(obstaclePrefabs[4], thisPosition, Quaternion.identity);
              
                break;
            case 5:
                Instantiate(obstaclePrefabs[5], thisPosition, Quaternion.identity);
                break;
            case 6:
               
                Instantiate(obstaclePrefabs[6], thisPosition, Quaternion.identity);
                break;
            case 7:
                Instantiate(obstaclePrefabs[7], thisPosition, Quaternion.identity);
                break;
            case 8:
                Instantiate(obstaclePrefabs[8], thisPosition, Quaternion.identity);
                break;
            case 9:
              
                // The markers' world x and y are added to this object's position as offsets.
                Vector3 FloorPosition = this.transform.position + new Vector3(XPosRock.position.x, UpYPos.position.y, 0);
               
                Instantiate(obstaclePrefabs[9], FloorPosition, Quaternion.identity);

                
                break;
            case 10:
                // The value can be 0 to 3, so the cloud is created with probability 1/4.
                int TempCloudShowProb = Random.Range(0, 4);

                if (TempCloudShowProb ==0)
                {
                    Instantiate(obstaclePrefabs[10], thisPosition, Quaternion.identity);

                }
                break;

        }

    }
}
