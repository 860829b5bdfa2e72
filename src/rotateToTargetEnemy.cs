using UnityEngine;

public class rotateToTargetEnemy : MonoBehaviour
{
    Transform target;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Looks the Player up again whenever the reference is missing or destroyed.
        if (!target)
        {
            target = GameObject.FindGameObjectWithTag("Player").transform;
        }
        transform.LookAt(target);
    }
}
