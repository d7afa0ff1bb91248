using UnityEngine;

/// <summary>
/// Moves its object by raycasts against the solid boxes of collisionMask: rays cast from just
/// inside the collider stop a move at walls, floors and ceilings, and collisions records what was
/// hit. Touching a wall while off the ground is wall sticking.
/// </summary>
[RequireComponent(typeof(BoxCollider2D))]
public class PlayerController : MonoBehaviour
{
    public LayerMask collisionMask;
    public float skinWidth = 0.015f;
    public int horizontalRayCount = 4;
    public int verticalRayCount = 4;

    public CollisionInfo collisions;

    BoxCollider2D box;

    public struct CollisionInfo
    {
        public bool above, below;
        public bool left, right;
        public bool wallSticking;
        public int faceDir;

        public void Reset()
        {
            above = below = false;
            left = right = false;
            wallSticking = false;
        }
    }

    void Awake()
    {
        box = GetComponent<BoxCollider2D>();
        collisions.faceDir = 1;
    }

    /// <summary>
    /// Moves by moveAmount as far as nothing solid is in the way. A platform carrying the object
    /// passes standingOnPlatform, which counts as ground.
    /// </summary>
    public void Move(Vector2 moveAmount, Vector2 velocity, bool standingOnPlatform)
    {
        collisions.Reset();
        if (moveAmount.x != 0)
        {
            collisions.faceDir = (int)Mathf.Sign(moveAmount.x);
        }
        HorizontalCollisions(ref moveAmount);
        if (moveAmount.y != 0)
        {
            VerticalCollisions(ref moveAmount);
        }
        transform.position += (Vector3)moveAmount;
        if (standingOnPlatform)
        {
            collisions.below = true;
        }
        collisions.wallSticking = (collisions.left || collisions.right) && !collisions.below;
    }

    void HorizontalCollisions(ref Vector2 moveAmount)
    {
        Bounds bounds = InnerBounds();
        float directionX = collisions.faceDir;
        // With no horizontal move the rays still reach just past the skin, so a wall being touched
        // keeps counting.
        float rayLength = Mathf.Abs(moveAmount.x) + skinWidth;
        if (Mathf.Abs(moveAmount.x) < skinWidth)
        {
            rayLength = 2 * skinWidth;
        }
        float spacing = bounds.size.y / (horizontalRayCount - 1);
        for (int i = 0; i < horizontalRayCount; i++)
        {
            Vector2 origin = new Vector2(directionX == -1 ? bounds.min.x : bounds.max.x, bounds.min.y + spacing * i);
            RaycastHit2D hit = Physics2D.Raycast(origin, Vector2.right * directionX, rayLength, collisionMask);
            if (hit)
            {
                moveAmount.x = (hit.distance - skinWidth) * directionX;
                rayLength = hit.distance;
                collisions.left = directionX == -1;
                collisions.right = directionX == 1;
            }
        }
    }

    void VerticalCollisions(ref Vector2 moveAmount)
    {
        Bounds bounds = InnerBounds();
        float directionY = Mathf.Sign(moveAmount.y);
        float rayLength = Mathf.Abs(moveAmount.y) + skinWidth;
        float spacing = bounds.size.x / (verticalRayCount - 1);
        for (int i = 0; i < verticalRayCount; i++)
        {
            Vector2 origin = new Vector2(bounds.min.x + spacing * i + moveAmount.x, directionY == -1 ? bounds.min.y : bounds.max.y);
            RaycastHit2D hit = Physics2D.Raycast(origin, Vector2.up * directionY, rayLength, collisionMask);
            if (hit)
            {
                moveAmount.y = (hit.distance - skinWidth) * directionY;
                rayLength = hit.distance;
                collisions.below = directionY == -1;
                collisions.above = directionY == 1;
            }
        }
    }

    Bounds InnerBounds()
    {
        Bounds bounds = box.bounds;
        bounds.Expand(skinWidth * -2);
        return bounds;
    }
}
