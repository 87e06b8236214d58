using UnityEngine;

/**
 * Rotates the objects within a box (or the box itself) around a point in the middle
 * of the box, for objects within a set distance of the player
 */
public class RotateAction : MonoBehaviour {

  GameObject player;
  float distance, speed;
  Vector3 center;

  void Start () {
    player = GameObject.FindWithTag ("Player");
  }

  public void SetProperties (float distance, float speed, int strafeOffset=0) {
    this.distance = distance;
    this.speed = speed;
    // Center is fixed when this is called; later moves of this object don't shift it. E.g.
    // strafeOffset -1 puts it 2 units left.
    center = new Vector3 (transform.position.x + 2 * strafeOffset, transform.position.y,
                          transform.position.z);
  }

  void Update () {
    float playerZ = player.transform.position.z;
    foreach (Transform child in transform) {
      if ("Ground".Equals (child.name)) {
        continue;
      }
      Rotate (child, playerZ);
      // Only one level below each child is reached, and grandchildren of Ground still rotate.
      foreach (Transform grandchild in child.transform) {
        Rotate (grandchild, playerZ);
      }
    }
  }

  void Rotate (/** object to rotate */                Transform child,
               /** pass to avoid accessing Transform */ float playerZ) {
    float childZ = child.transform.position.z;
    if (childZ >= playerZ - distance && childZ <= playerZ + distance &&
        child.collider != null) {
      // Vector2.up converts to (0,1,0), so objects turn about the world vertical axis through
      // center, by speed degrees per frame.
      child.transform.RotateAround (center, Vector2.up, speed);
    }
  }

}
