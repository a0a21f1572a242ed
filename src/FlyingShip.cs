using UnityEngine;

public class FlyingShip : MonoBehaviour
{ 
    #region Public properties
    public GameObject splineObject;
    public GameObject defaultCamera;
    public GameObject CBCamera;
    public GameObject Bobsleigh;

    //Snow make particles
    public ParticleSystem leftParticlesPosition;
    public ParticleSystem rightParticlesPosition;
    #endregion

    #region Private properties
    float speed;
    /// <summary>
    /// Starts at 2 because index 0 is the spline object itself and index 1 is the starting point.
    /// </summary>
    int nextPoint = 2;
    AudioSource sled;
    Transform[] Spline_points;
    Vector3[] pointPositions;
    #endregion

    #region Initialization and deinitialization
    void Start()
    {
        //Set CBCamera into Singleton Instance
        //Singletone Instance - GamePlayController
        GamePlayController.Instance.cbCamera = CBCamera;

        //Set particles into GameUIController singleton instance
        GameUIController.Instance.SetParticles(rightParticlesPosition, leftParticlesPosition);

        //Setting cameras support
        //Singletone Instance - SettingsController
        if (SettingsController.Instance.IsActiveCBCamera)
        {
            defaultCamera.GetComponent<Camera>().enabled = false;
            defaultCamera.GetComponent<AudioListener>().enabled = false;
            CBCamera.SetActive(true);
        }
        else
        {
            defaultCamera.GetComponent<Camera>().enabled = true;
            defaultCamera.GetComponent<AudioListener>().enabled = true;
            CBCamera.SetActive(false);
        }

        //Getting spline points and start bolide movement
        Spline_points = splineObject.GetComponentsInChildren<Transform>();
      
        if (Spline_points.Length > 0)
        {
            pointPositions = new Vector3[Spline_points.Length];
        }

        for (int i = 0; i < Spline_points.Length; i++)
        {
            if (Spline_points[i])
            {
                pointPositions[i] = Spline_points[i].transform.position;
            }
            else
            {
                Debug.LogWarning("ERROR");
            }
        }

        // GetComponentsInChildren includes the parent first, so slot 0 is overwritten with the
        // first child to start the sled on the track.
        pointPositions[0] = Spline_points[1].transform.position;
        this.transform.position = pointPositions[0];

        //Playing sounds
        sled = this.gameObject.GetComponent<AudioSource>();

        //Playing sounds
        //Singletone Instance - SettingsController
        if (SettingsController.Instance.IsActiveSound)
        {
            sled.loop = true;
            sled.Play();
        }
    }

    #endregion
    void Update ()
    {
        //Getting speed
        //Singleton Instance - GamePlayController
        speed = GamePlayController.Instance.Speed;
        
        //Bolide move
        if (GamePlayController.Instance.IsCanMove)
        {
            if (nextPoint < pointPositions.Length)
            {
                // Within 1 unit of the target, the sled aims at the next point; past the last one it
                // goes no further, and the next frames log "end!".
                if (Vector3.Distance(this.transform.position, pointPositions[nextPoint]) < 1)
                {
                    if (++nextPoint == pointPositions.Length)
                        return;
                }

                // A factor of 10 at 60 fps turns the sled about 17% of the remaining angle per
                // frame.
                const int control = 10;
                Quaternion pointRotation = Quaternion.LookRotation(pointPositions[nextPoint] - this.transform.position);
                this.transform.rotation = Quaternion.Slerp(this.transform.rotation, pointRotation, control * Time.deltaTime);

                // Speed is in units per second; at 30 and 60 fps the sled moves 0.5 units per
                // frame.
                float step = speed * Time.deltaTime;

                this.transform.position = Vector3.MoveTowards(this.transform.position, pointPositions[nextPoint], step);
            }
            else
            {
                Debug.Log("end!");
            }
        }
	}
}
