using UnityEngine;

namespace Character {
  public class Points : MonoBehaviour {
      [SerializeField, Tooltip("Point GameObject")] private GameObject pointPrefab;
      [SerializeField, Tooltip("Which objects should stop the trajectory?")] private LayerMask pointsLayerMask;
      [SerializeField, Tooltip("Which layers should disrupt the trajectory?")] private LayerMask magneticLayerMask;
      [SerializeField, Tooltip("Number of points in trajectory")] private int numberOfPoints = 10;
      [SerializeField, Tooltip("Size of collision around points")] private float collisionRadius = .3f;

      private GameObject[] points;
      private bool stickTouched;
      private Throw throwScript;
      private Carry carryScript;

      void Start() {
        //reference both scripts
        throwScript = GetComponentInParent<Throw>();
        carryScript = GetComponentInParent<Carry>();

        //create points
        points = new GameObject[numberOfPoints];
        // The points are parented to the trajectory start, so they follow the player between
        // placements.
        for (int i = 0; i < numberOfPoints; i++) {
          points[i] = Instantiate(pointPrefab, transform.position, Quaternion.identity);
          points[i].transform.parent = throwScript.trajectoryStartingPoint;
        }
      }

      public void placePoints() {
        //for each point, check timestamp and place as such
        for (int i = 0; i < points.Length; i++) {

          //place point and reference spriteRenderer
          points[i].transform.position = pointPosition(i * 0.05f);
          // Each point is sampled 0.05 s apart, so 10 points cover 0 to 0.45 s of flight.
          SpriteRenderer spriteR = points[i].GetComponent<SpriteRenderer>();

          //reset alpha back to regular
          Color c = Color.white;

          //if the point is denoting a magnet trajectory
          if (points[i].tag == "Hidden Point") {
            c.a = .1f;
          }
          else {
            //if the point is denoting the item trajectory
            float distance = Vector2.Distance(Vector2.zero, throwScript.dir_Actual);
            // Opacity equals the aim magnitude, so a half-pushed stick (0.5) draws
            // half-transparent points.
            c.a = distance;
          }

          spriteR.color = c;

          //make sure the points get smaller in reverse order
          points[i].transform.localScale = new Vector3 (Mathf.Pow(.97f, i), Mathf.Pow(.97f, i));

          //check if the trajectory is currently displaying
          if (throwScript.currentlyAiming) {

            //if about to cancel throw, disable points
            if (throwScript.cancelTheThrow) {
              points[i].SetActive(false);
            }
            //if throw is not cancelled
            else {

              //hide first two points
              if (i == 0 || i == 1) {
                // The first two points are hidden but still collision-checked, so a block right at
                // the hand still cuts off the whole trajectory.
                spriteR.enabled = false;
              }

              //if first point
              if (i == 0) {
                CheckPointPosition(i);
              }
              //for all other points
              else {
                //if the point before was disabled
                if (points[i-1].activeSelf == false) {
                  // Once one point is disabled, every later point is disabled too, so the arc ends
                  // at the first blocked point.
                  points[i].SetActive(false);
                }
                //if previous point wasn't disabled
                else {
                  CheckPointPosition(i);

                  //if the point before was a magnet trajecrtory, continue that trajectory
                  if (points[i-1].tag == "Hidden Point") {
                    // The magnetic tag carries forward, so everything past the first point inside
                    // a magnetic field is drawn faint.
                    points[i].tag = "Hidden Point";
                  }
                }
              }
            }
          }

          //disable it if not aiming
          else {
            points[i].SetActive(false);
          }
        }
      }

      //calculate the points on the trajectory
      Vector2 pointPosition (float t) {
        // Projectile formula p = p0 + v*t + 0.5*g*t². For example, dir (1,0), force 20 and t 0.1
        // give 2 units of x before gravity.
        Vector2 position = (Vector2)throwScript.trajectoryStartingPoint.position + throwScript.dir_Actual * throwScript.throwForce * t + .5f * carryScript.theObjectGravity * (t * t);
        return position;
      }

      //check if points are in collision layers
      void CheckPointPosition (int i) {

        //disable  point if in collision range
        if (Physics2D.CircleCast(points[i].transform.position, collisionRadius, Vector2.zero, 0, pointsLayerMask) == true) {
          // A zero-distance CircleCast acts as an overlap test at the point.
          points[i].SetActive(false);
        }
        else {
          points[i].SetActive(true);
        }

        //determine if point is in magnetic range
        if (Physics2D.CircleCast(points[i].transform.position, collisionRadius, Vector2.zero, 0, magneticLayerMask) == true) {
          points[i].tag = "Hidden Point";
        }
        else {
          points[i].tag = "Untagged";
        }
      }
  }
}
