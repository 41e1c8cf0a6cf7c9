// Stand-in for PolyNav 2D's agent (PolyNavAgent): moves its transform straight toward the destination at maxSpeed.
using System;
using UnityEngine;

/// <summary>
/// Moves its transform each frame straight toward the destination at <see cref="maxSpeed"/> units per second,
/// keeping z. The steering settings (mass, slowing, acceleration, avoidance, look-ahead, repath, restrict,
/// debugPath) are stored only.
/// </summary>
public class PolyNavAgent : MonoBehaviour
{
    public float maxSpeed = 1f;
    public float mass;
    public float stoppingDistance = 0.1f;
    public float slowingDistance;
    public float accelerationRate;
    public float decelerationRate;
    public float avoidRadius;
    public float lookAheadDistance;
    public bool repath;
    public bool restrict;
    public bool closerPointOnInvalid;
    public bool debugPath;

    [SerializeField]
    private PolyNav2D assignedMap;

    [NonSerialized]
    private Vector2 destination;
    [NonSerialized]
    private bool pathSet;
    [NonSerialized]
    private Vector2 direction;

    /// <summary>
    /// Raised when the agent comes within stoppingDistance of its destination; the path is cleared first.
    /// </summary>
    [field: NonSerialized]
    public event Action OnDestinationReached;

    /// <summary>
    /// Raised by SetDestination for a point outside the map (unless closerPointOnInvalid).
    /// </summary>
    [field: NonSerialized]
    public event Action OnDestinationInvalid;

    /// <summary>
    /// The map walked on: the one assigned, else PolyNav2D.current. Without a map every point is valid.
    /// </summary>
    public PolyNav2D map
    {
        get { return assignedMap != null ? assignedMap : PolyNav2D.current; }
        set { assignedMap = value; }
    }

    public bool hasPath
    {
        get { return pathSet; }
    }

    /// <summary>
    /// The unit direction moved this frame; zero when not moving.
    /// </summary>
    public Vector2 movingDirection
    {
        get { return direction; }
    }

    /// <summary>
    /// Sets the destination. A point within stoppingDistance counts as reached at once (OnDestinationReached
    /// is raised here, as the plug-in does). A point outside the map clears the path, raises OnDestinationInvalid
    /// and returns false, or with closerPointOnInvalid sends the agent to the nearest point of the map's outline.
    /// </summary>
    public bool SetDestination(Vector2 goal)
    {
        if ((goal - (Vector2)transform.position).magnitude <= stoppingDistance)
        {
            Stop();
            OnDestinationReached?.Invoke();
            return true;
        }
        PolyNav2D walkable = map;
        if (walkable != null && !walkable.PointIsValid(goal))
        {
            if (!closerPointOnInvalid)
            {
                Stop();
                OnDestinationInvalid?.Invoke();
                return false;
            }
            goal = walkable.ClosestPoint(goal);
        }
        destination = goal;
        pathSet = true;
        return true;
    }

    public void Stop()
    {
        pathSet = false;
        direction = Vector2.zero;
    }

    private void Update()
    {
        if (!pathSet)
        {
            return;
        }
        Vector3 position = transform.position;
        Vector2 offset = destination - (Vector2)position;
        float distance = offset.magnitude;
        direction = Vector2.zero;
        if (distance > stoppingDistance)
        {
            float step = Mathf.Min(maxSpeed * Time.deltaTime, distance);
            if (step > 0f)
            {
                direction = offset / distance;
                transform.position = new Vector3(position.x + direction.x * step, position.y + direction.y * step, position.z);
                distance -= step;
            }
        }
        if (distance <= stoppingDistance)
        {
            Stop();
            OnDestinationReached?.Invoke();
        }
    }
}
