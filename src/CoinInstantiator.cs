/*
 * Rides 70 units ahead of the target on x and, every 5 to 7 seconds, spawns 4 to 10 coins there.
 */
using UnityEngine;

public class CoinInstantiator : MonoBehaviour {

    public GameObject coin;
    public Transform target;
    Vector2 lastPos;

    void Start() {
        InvokeRepeating("CreateCoinGroup", 0, Random.Range(5f, 7f));
    }

    void Update() {

        Vector2 pos = new Vector2(target.position.x + 70, transform.position.y);
        transform.position = pos;

    }

    void CreateCoinGroup() {
        // Spawns only if the spawner moved over 50 units since the last tick; lastPos updates
        // either way.
        if (Vector2.Distance(lastPos, transform.position) > 50) {
            int group = Random.Range(4, 11);
            for (int i = 0; i < group; i++) {
                Instantiate(coin, new Vector2(transform.position.x, transform.position.y), Quaternion.identity);
            }
        }
        lastPos = transform.position;
    }


}
