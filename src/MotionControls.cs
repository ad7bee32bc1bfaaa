    using UnityEngine;
    using System;

    /// <summary>
    /// Holds the desired linear and angular velocity, clamps them per local axis each frame, and
    /// steps the patrol point index.
    /// </summary>
    public class MotionControls : MonoBehaviour
    {

        
        public PatrolRoute route;
        CustomAIController controller;
        /// <summary>
        /// Index into route.patrolPoints.
        /// </summary>
        int currentPoint;
        bool patrolReverse;                              //Set the direction of the patrol
        bool patrolWait;                                 //Start Patrol Waiting
        float patrolWaitTimer = 0;                       //The timer used for waiting patrols
        float patrolWaitTime = 1.0f;                       //How long to wait at each patrol node
        /// <summary>
        /// The distance at which the ship will consider that it has arrived at a destination, else it will return false.
        /// </summary>
        public static float navigationalLeeway = 20f;
        [NonSerialized]
        public Vector3 _velocity = Vector3.zero;
        /// <summary>
        /// The minimum velocity set to this motion controller. Setting to something positive has the effect that even if the ship is at capped to a lower
        /// speed, it will not go under this minimum velocity.
        /// </summary>
        [NonSerialized]
        public float minVelocity;
        /// <summary>
        /// The maximum velocity set to this motion controller. Setting to something higher has the effect that even if the ship is capped to a higher
        /// speed, it will still only go at this maximum velocity.
        /// </summary>
        [NonSerialized]
        public float maxVelocity;
        /// <summary>
        /// The last velocity set to this motion controller.
        /// </summary>
        [NonSerialized]
        public float lastVelocity;

        public Vector3 _angularVelocity;
        public float minAngularVelocity;
        public float maxAngularVelocity;

        // Use this for initialization
        void Start()
        {
            currentPoint = 0;
            patrolWaitTime = 1.0f;
            // Update reads this controller's transform, so the object must carry a
            // CustomAIController.
            controller = gameObject.GetComponent<CustomAIController>();
        }

        // Update is called once per frame
        void Update()
        {
            //Limits the speed of the ai
            Vector3 velocity = controller.transform.InverseTransformDirection(_velocity);
            // Each local axis is clamped on its own: with min 0 and max 50, local (-10, 0, 80)
            // becomes (0, 0, 50). Until min and max are set, both are 0 and every axis clamps to
            // 0.
            velocity.x = Mathf.Clamp(velocity.x, minVelocity, maxVelocity);
            velocity.y = Mathf.Clamp(velocity.y, minVelocity, maxVelocity);
            velocity.z = Mathf.Clamp(velocity.z, minVelocity, maxVelocity);
            _velocity = controller.transform.TransformDirection(velocity);


            //Limits the angular speed of the ai
            velocity = controller.transform.InverseTransformDirection(_angularVelocity);
            velocity.x = Mathf.Clamp(velocity.x, minAngularVelocity, maxAngularVelocity);
            velocity.y = Mathf.Clamp(velocity.y, minAngularVelocity, maxAngularVelocity);
            velocity.z = Mathf.Clamp(velocity.z, minAngularVelocity, maxAngularVelocity);
            _angularVelocity = controller.transform.TransformDirection(velocity);

        }

        //AI Patrol Functions

        void OnWait()  // Called when we get to destination, then create wait time.
        {
            // Only raises the flag; the wait timer is not advanced here.
            patrolWait = true;
        }


        /// <summary>
        /// Clears the wait and picks the next point index according to the route's type and
        /// sequence.
        /// </summary>
        void OnWaitEnd()  // Called when wait is done, lets us pick a new destination.
        {
            patrolWait = false;
            patrolWaitTimer = 0;

            if (route.patrolType == PatrolRoute.Types.Path || route.patrolType == PatrolRoute.Types.Restart)
            {
                // Random pick
                if (route.patrolSequence == PatrolRoute.Sequence.Random)
                {
                    // Needs at least two points, or the redraw loop below could never pick a
                    // different one; with one point the index stays put.
                    if (route.patrolPoints.Length > 1)
                    {
                        int oldpoint = currentPoint;

                        // Prevent from repeating points.
                        while (currentPoint == oldpoint)
                            currentPoint = UnityEngine.Random.Range(0, route.patrolPoints.Length);
                    }
                }
                else if (route.patrolSequence == PatrolRoute.Sequence.Normal)
                {
                    if (route.patrolPoints.Length > 1)
                    {
                        // Increment point by one.
                        currentPoint = currentPoint + 1;
                        // Wraps around: with 4 points, index 3 goes back to 0.
                        if (currentPoint >= route.patrolPoints.Length)
                            currentPoint = 0;
                    }
                }

            }
            else if (route.patrolType == PatrolRoute.Types.PingPong)
            {
                // Random pick
                if (route.patrolSequence == PatrolRoute.Sequence.Random)
                {
                    if (route.patrolPoints.Length > 1)
                    {
                        int oldpoint = currentPoint;

                        // Prevent from repeating points.
                        while (currentPoint == oldpoint)
                            currentPoint = UnityEngine.Random.Range(0, route.patrolPoints.Length);
                    }
                }
                else if (route.patrolSequence == PatrolRoute.Sequence.Normal)
                {
                    if (route.patrolPoints.Length > 1)
                    {
                        // Increment point by one.
                        if (!patrolReverse)
                        {
                            currentPoint = currentPoint + 1;
                            if (currentPoint >= route.patrolPoints.Length)
                            {
                                // The end point is visited twice when turning: with 4 points the
                                // order runs 0,1,2,3,3,2,1,0,0,1.
                                currentPoint = route.patrolPoints.Length - 1;
                                patrolReverse = true;
                            }
                        }
                        else
                        {
                            currentPoint = currentPoint - 1;
                            if (currentPoint < 0)
                            {
                                currentPoint = 0;

                                patrolReverse = false;
                            }
                        }

                    }
                }

            }
            else if (route.patrolType == PatrolRoute.Types.OneShot)
            {
                // The index stops at Length, one past the last point, and stays there on later
                // calls.
                if (currentPoint == route.patrolPoints.Length)
                    return;

                // Increment point by one.
                currentPoint = currentPoint + 1;
            }
        }
    }
