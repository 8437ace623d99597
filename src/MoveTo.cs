using UnityEngine;

/// <summary>
/// Moves the object towards one of its destinations at speed units per second, until it arrives.
/// </summary>
public class MoveTo : MonoBehaviour
{
    public Vector3[] destinations;
    public float speed = 1;

    //destination being moved to, -1 when still
    private int moving = -1;

    public void StartMove(int n)
    {
        moving = n;
    }

    public void StopMove(int n)
    {
        if (moving == n)
        {
            moving = -1;
        }
    }

    void Update()
    {
        if (moving < 0)
        {
            return;
        }

        Vector3 destination = destinations[moving];
        float step = speed * Time.deltaTime;
        if ((destination - transform.position).magnitude <= step)
        {
            moving = -1;
        }
        transform.position = Vector3.MoveTowards(transform.position, destination, step);
    }
}
