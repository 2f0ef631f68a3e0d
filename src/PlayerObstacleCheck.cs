using UnityEngine;

/// <summary>
/// On the player: tells whether the lane beside it is blocked by a solid collider, and whether
/// what blocks it is tagged "Obstacle".
/// </summary>
public class PlayerObstacleCheck : MonoBehaviour
{
    public float CheckDistance = 2f;
    public Vector3 RayOffset = Vector3.up * 0.5f;

    public bool ObstacleAtLeftSide { get; private set; }
    public bool ObstacleAtRightSide { get; private set; }

    public bool CheckLeftSide()
    {
        bool obstacle;
        bool blocked = CheckSide(Vector3.left, out obstacle);
        ObstacleAtLeftSide = obstacle;
        return blocked;
    }

    public bool CheckRightSide()
    {
        bool obstacle;
        bool blocked = CheckSide(Vector3.right, out obstacle);
        ObstacleAtRightSide = obstacle;
        return blocked;
    }

    bool CheckSide(Vector3 direction, out bool obstacle)
    {
        RaycastHit hit;
        bool blocked = Physics.Raycast(transform.position + RayOffset, direction, out hit, CheckDistance, ~0) && hit.collider != null;
        obstacle = blocked && hit.collider.CompareTag("Obstacle");
        return blocked;
    }
}
