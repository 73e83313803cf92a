/*
 * Drives a character each physics step based on its human_movement role and whether it or the
 * object named "diver" is alive. Characters not tagged as enemies that are free to move patrol
 * back and forth along the x axis between two bounds read from coords.col[coords_int], turning in
 * place at each end. Static ones keep facing the diver. Enemies check the diver's horizontal
 * distance, a field-of-view angle and a clear line of sight, then write weapon and shot endpoints
 * into the shared human_movement.UD data; otherwise they play the walk animation. Start must run
 * first so that diver and radius are set before FixedUpdate uses them.
 */
using UnityEngine;

public class move : MonoBehaviour
{
    private float deltatime;
    private float turnTime;
    private float startmovetime;
    private float startturntime;
    private float sign;
    private GameObject diver;
    public int isTurning;

    public int isMonsterRun;

    private Vector3 LastPosition;
    private int rot;
    private double radius;
    private float TerrY;
    private float deeptime;
    private bool CollisionExit;
    private bool isKilled;
    private bool playernear;
    private bool isRunA;
    private float shootingTimer;

    /// <summary>
    /// Horizontal distance within which an enemy may spot and shoot the diver; beyond it the enemy
    /// walks.
    /// </summary>
    public int AlertDist = 30;
    public int FreeDist = 151;
    public float tochnost = 0.8f;
    private float shootLenght = 150;
    private int shootingStep;
    private float FishSpeed = 0.2f;
    public float runspeed = 1;
    public float fishcost = 1;

    public int coords_int;
    /// <summary>
    /// Patrol direction: 0 heads toward larger x (bound coords.col[i].z), 1 heads toward smaller x
    /// (bound coords.col[i].x).
    /// </summary>
    public int my_dir;
    public bool is_turn;
    private float move_time;

    void Start()
    {
        diver = GameObject.Find("diver");
        CalcRadius();
        // Random.Range(1, 5) returns an int from 1 to 4 and the division is integer, so 1/1 gives
        // 1.4 while 2, 3 or 4 give 0 and 0.4.
        deltatime = 0.4f + (1 / Random.Range(1, 5));
        startmovetime = deltatime * 2 + Time.time;
        LastPosition = transform.position;
    }
    public void SetCoordsInt(int i)
    {
        coords_int = i;
    }
    private void Walk()
    {
        if (move_time < Time.time)
        {
            if (is_turn)
            {
                Turning();
            }
            else
            if (coords_int < 100)
            {
                // Keeps facing the far bound while more than 5 units short of it, and sets the
                // forward movement flag; within those 5 units a turn starts.
                if (transform.position.x < coords.col[coords_int].z - 5 && my_dir == 0)
                {
                    transform.LookAt(new Vector3(coords.col[coords_int].z, 0, coords.col[coords_int].y));
                    GetComponent<human_movement>().UD.tp[0] = UsrData.tme.forw;
                }
                if (transform.position.x >= coords.col[coords_int].z - 5 && my_dir == 0)
                {
                    is_turn = true;
                }
                if (transform.position.x > coords.col[coords_int].x + 5 && my_dir == 1)
                {
                    transform.LookAt(new Vector3(coords.col[coords_int].x, 0, coords.col[coords_int].y));
                    GetComponent<human_movement>().UD.tp[0] = UsrData.tme.forw;
                }
                if (transform.position.x <= coords.col[coords_int].x + 5 && my_dir == 1)
                {
                    is_turn = true;
                }
            }
        }
    }
    /// <summary>
    /// Rotates 3 degrees per call, so a turn from a yaw of 90 to 270 takes 60 physics steps. After
    /// my_dir flips to 1 in the first half, the is_turn checks below keep the same call from
    /// starting the reverse turn at once.
    /// </summary>
    private void Turning()
    {
        if (my_dir == 0)
        {
            if (transform.localEulerAngles.y < 270)
            {
                transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y + 3, transform.localEulerAngles.z);
            }
        }
        if (my_dir == 0)
        {
            if (transform.localEulerAngles.y >= 270)
            {
                GetComponent<human_movement>().UD.tp[0] = UsrData.tme.forw;
                is_turn = false;
                my_dir = 1;
            }

        }
        if (my_dir == 1)
        {
            if (transform.localEulerAngles.y > 90 && is_turn == true)
            {
                transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y - 3, transform.localEulerAngles.z);
            }
        }
        if (my_dir == 1)
        {
            if (transform.localEulerAngles.y <= 90 && is_turn == true)
            {
                is_turn = false;
                GetComponent<human_movement>().UD.tp[0] = UsrData.tme.forw;
                my_dir = 0;
            }

        }
    }
    private void GetHeight(float x, float y, float z)
    {
        // Casts straight down from the given point; TerrY takes the hit height only when the first
        // collider is "ground2", 10000 for any other collider, and stays unchanged when nothing is
        // hit.
        Ray checkHeightRay = new Ray(new Vector3(x, y, z), Vector3.down);
        RaycastHit hit;
        if (Physics.Raycast(checkHeightRay, out hit))
        {
            if (hit.collider != null && hit.collider.name == "ground2")
            {
                TerrY = hit.point.y;
            }
            else
            {
                TerrY = 10000;
            }
        }
    }
    void FixedUpdate()
    {
        
        // deadtime later than now means the character is still dead or respawning, so it does
        // nothing this step.
        if (GetComponent<human_movement>().deadtime < Time.time)
        {
            if (GetComponent<human_movement>().role == "Enemy")
            {
                if (mtest.ui.disp == UI_shooter.dis.single)
                {
                    if (diver.GetComponent<human_movement>().deadtime < Time.time)
                    {
                        IsPlayerNear();
                    }
                }
                // While the diver is dead, enemies stop firing by clearing weap_id and only play
                // the walk animation when far away and not static.
                if (diver.GetComponent<human_movement>().deadtime > Time.time)
                {
                    if (GetComponent<human_movement>().statik == false && radius > AlertDist)
                    {
                        GetComponent<AnimationCntr>().WalkPlay();
                    }
                    GetComponent<human_movement>().UD.weap_id = 0;
                }
            }
            else if (GetComponent<human_movement>().statik == false)
            {
                Walk() ;
            }
            if (GetComponent<human_movement>().statik == true && GetComponent<human_movement>().role != "Enemy")
            {
                this.transform.LookAt(GameObject.Find("diver").transform);
            }
        }
        
    }
    private void IsPlayerNear()
    {
        CalcRadius();
        bool PlayerNear = false;
        // The character is briefly turned to face the diver to read the needed yaw, then restored
        // below, so the check itself leaves no visible rotation.
        Vector3 startAngles = transform.localEulerAngles;
        transform.LookAt(diver.transform);

        // The view cone widens with the saved level: at level 2 it is 130 degrees. DeltaAngle is
        // at most 180 in size, so from level 6 (190) any direction counts as near.
        if (Mathf.Abs(Mathf.DeltaAngle(startAngles.y, transform.localEulerAngles.y)) < (100 + PlayerPrefs.GetInt("level") * 15))
        {
            PlayerNear = true;
        }
        transform.localEulerAngles = startAngles;

        if ((radius > AlertDist ||
             diver.GetComponent<human_movement>().deadtime > Time.time ||
             PlayerNear == false) && GetComponent<human_movement>().statik == false)
        {
            GetComponent<AnimationCntr>().WalkPlay();
            Walk();
        }
        //use visible angle
        if (PlayerNear == true && radius < AlertDist && diver.GetComponent<human_movement>().deadtime < Time.time)
        {
            RaycastHit hit;
            // Both ends are raised 1 unit; the enemy shoots only when the first collider on that
            // line is tagged Player, so any object in between blocks the shot.
            Vector3 myPos = new Vector3(transform.position.x, transform.position.y + 1, transform.position.z);
            Vector3 diverPos = new Vector3(diver.transform.position.x, diver.transform.position.y + 1, diver.transform.position.z);
            if (Physics.Linecast(myPos, diverPos, out hit))
            {
                if (hit.collider.gameObject.tag == "Player")
                {
                    transform.LookAt(diver.transform);
                    MonsterShooting();
                    GetComponent<AnimationCntr>().ShootingPlay();
                    // Stops forward movement while shooting.
                    GetComponent<human_movement>().UD.tp[0] = UsrData.tme.no;
                }
            }
        }
    }
    private void MonsterShooting()
    {
        GetComponent<human_movement>().UD.weap_id = GetComponent<human_movement>().enemy_weap;
        GetComponent<human_movement>().UD.sht_start_pos = new Vector3(transform.position.x, transform.position.y + 2, transform.position.z);
        GetComponent<human_movement>().UD.sht_end_pos = CalcCoordsShot();
    }
    /// <summary>
    /// Builds a vector d from shooter to diver in the XZ plane with length one tenth of the
    /// distance, then places the shot at diver + d/k − d/2 with k from 1 to 9. Example: diver 50
    /// units away along x gives d = 5; k = 1 lands 2.5 past the diver, k = 2 hits exactly, k = 9
    /// falls about 1.94 short.
    /// </summary>
    private Vector3 CalcCoordsShot()
    {
        float dx, dy, djx, djy;
        float dist = 2;
        dx = diver.transform.position.x - transform.position.x;
        dy = diver.transform.position.z - transform.position.z;
        float longer = Mathf.Sqrt(Mathf.Pow(dx, 2) + Mathf.Pow(dy, 2));
        int offsetmax = Random.Range(10 + 7 * (PlayerPrefs.GetInt("level") - 1), 10 * (PlayerPrefs.GetInt("level")));
        dist = longer / 10;
        djy = dy * dist / Mathf.Sqrt(Mathf.Pow(dx, 2) + Mathf.Pow(dy, 2));
        djx = dx * dist / Mathf.Sqrt(Mathf.Pow(dx, 2) + Mathf.Pow(dy, 2));
        djy = Mathf.Lerp(0, djy, (1f / Random.Range(1, 10))) + diver.transform.position.z - djy / 2;
        djx = Mathf.Lerp(0, djx, (1f / Random.Range(1, 10))) + diver.transform.position.x - djx / 2;
        // Height aims 1 unit above the diver's position.
        return (new Vector3(djx, diver.transform.position.y + 1, djy));
    }
    private void MonsterRun()
    {
        Vector3 forward = Vector3.zero;
        CharacterController controller = GetComponent<CharacterController>();
        forward = transform.TransformDirection(Vector3.forward);
    }

    private void MonsterDown()
    {
        Vector3 forward = Vector3.zero;
        CharacterController controller = GetComponent<CharacterController>();
        forward = transform.TransformDirection(Vector3.down);
        // Moves along local down by FishSpeed per call, not scaled by time.
        controller.Move(forward * FishSpeed);
    }

    private void MonsterBack()
    {
        Vector3 forward = Vector3.zero;
        CharacterController controller = GetComponent<CharacterController>();
        forward = transform.TransformDirection(Vector3.back);
        controller.Move(forward * FishSpeed);
    }

    /// <summary>
    /// Distance ignores height: only x and z are used, so an enemy directly above the diver has
    /// radius 0.
    /// </summary>
    private void CalcRadius()
    {
        float myX = transform.position.x;
        float diverX = diver.transform.position.x;
        float myZ = transform.position.z;
        float diverZ = diver.transform.position.z;
        radius = Mathf.Sqrt((myX - diverX) * (myX - diverX) + (myZ - diverZ) * (myZ - diverZ));
    }


}
