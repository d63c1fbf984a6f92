/*
 * Moves and animates a character from a JoyStick. The stick's y offset drives forward or backward
 * speed and its x offset turns the character. A jump button adds upward velocity that a
 * hand-rolled gravity pulls back down. The animation and a running sound found by name follow the
 * stick: walk for small offsets, run for large ones unless a hurdle is ahead, and standby at rest.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class JoyStickCharacter : MonoBehaviour
{

    public GameObject moveJoystickObject;
    private JoyStick moveJoystick;
    public GameObject CharacterToMove;
    float finalSpeed;
    public float speed = 5.0F;
    public float jumpSpeed = 1.0F;
    public float radius = 5;
    private Vector3 moveDirection = Vector3.zero;
    CharacterController character;
    Vector3 velocity;
    int hitCount;
    
    private DialogButton jumpButton;
    float distance;
    private int enemyLayer;
    GameObject[] List_of_Animals;
    public GameObject camera;
    public AudioClip clickSound;
    AudioSource mainAudioSource;
    private GameObject Controllers;
    bool canJump = true;
    bool is180,isFirstTime180;
    RaycastHit hit;

    void Start()
    {
        moveJoystick = moveJoystickObject.GetComponent<JoyStick>();
        character = GetComponent<CharacterController>();
    }

    /// <summary>
    /// Jumps only while the stick is enabled; it sets the upward velocity that Update uses and also
    /// pushes CharacterToMove's Rigidbody up with a force of 5000.
    /// </summary>
    public void JumbButton_OnClick(GameObject sender)
    {
        if (moveJoystick.joystickEnabled == true)
        {
            moveDirection.y = jumpSpeed;


            CharacterToMove.GetComponent<Rigidbody>().AddForce(Vector3.up * 5000);

        }
    }

    void Update()
    {
        Vector2 tempMove = new Vector2(Mathf.Abs(moveJoystick.GetPosition().x), Mathf.Abs(moveJoystick.GetPosition().y));
        // Speed follows the larger stick component; with speed 5 and a stick of (0.3, -0.9) the
        // result is 4.5, and the negative y sends the character backward at that speed.
        finalSpeed = speed * ((tempMove.x > tempMove.y) ? tempMove.x : tempMove.y);
        Vector3 forwardDirection = transform.TransformDirection(Vector3.forward);
        if (moveJoystick.GetPosition().y < 0)
        {
            character.SimpleMove(forwardDirection * -finalSpeed);
        }
        else
        {
            character.SimpleMove(forwardDirection * finalSpeed);
            is180 = false;
            isFirstTime180 = false;
        }

        Debug.Log("is180 = " + is180);
        if (is180 == true)
        {
            if (isFirstTime180 == false)
            {
                transform.Rotate(0, moveJoystick.GetPosition().x + 180, 0);
                isFirstTime180 = true;
            }
            transform.Rotate(0, moveJoystick.GetPosition().x, 0);
        }
        else
        {
            // Turns by the stick's x offset, in degrees, each frame.
            transform.Rotate(0, moveJoystick.GetPosition().x, 0);
        }
        // Hand-rolled gravity of 13 units per second squared, pulling down the jump velocity set
        // by the jump button; on the ground the fall starts again from rest.
        if (character.isGrounded && moveDirection.y < 0) moveDirection.y = 0;
        moveDirection.y -= 13 * Time.deltaTime;
        character.Move(moveDirection * Time.deltaTime);


        if (Mathf.Abs(moveJoystick.GetPosition().y) > 0)
        {

            // Walking plays for stick y magnitudes below 0.4, and only while the character is not
            // rising in a jump.
            if ((Mathf.Abs(moveJoystick.GetPosition().y) < 0.4f) && moveDirection.y <= 0)
            {
                CharacterToMove.GetComponent<Animation>().CrossFade("Walk");
                if (!GameObject.Find("RunningSound").GetComponent<AudioSource>().isPlaying)
                {
                    GameObject.Find("RunningSound").GetComponent<AudioSource>().Play();
                }
            }
        }
        if (Mathf.Abs(moveJoystick.GetPosition().y) >= 0.4f)
        {
            CharacterToMove.GetComponent<Animation>()["Run"].speed = 1;

            // Running is skipped while CheckRaycasting sees an obstacle ahead.
            if (moveDirection.y <= 0 && CheckRaycasting() == false)
            {
                CharacterToMove.GetComponent<Animation>().CrossFade("Run");
                if (!GameObject.Find("RunningSound").GetComponent<AudioSource>().isPlaying)
                {
                    GameObject.Find("RunningSound").GetComponent<AudioSource>().Play();
                }
            }
        }

        else if (moveJoystick.GetPosition().y == 0 && moveDirection.y <= 0)
        {

            // Standby plays only with the stick exactly at zero and the character not rising; the
            // running sound is stopped with it.
            CharacterToMove.GetComponent<Animation>().CrossFade("Standby");

            if (GameObject.Find("RunningSound").GetComponent<AudioSource>().isPlaying)
            {
                GameObject.Find("RunningSound").GetComponent<AudioSource>().Stop();
            }
        }
    }

    public bool CheckRaycasting()
    {
        // The ray starts 5 units to the character's left and 2 units up.
        Vector3 rayOrigin = this.transform.position - this.transform.right * 5 + Vector3.up * 2;
        Debug.DrawRay(rayOrigin, this.transform.forward * 6, Color.red);
        // The ray looks 6 units ahead; only objects tagged Hurdle or trafficCars count as
        // blocking.
        if (Physics.Raycast(rayOrigin, transform.TransformDirection(Vector3.forward), out hit, 6f))
        {
            Debug.Log("Character hit object:" + hit.transform.name);
            if (hit.transform.tag == "Hurdle" || hit.transform.tag == "trafficCars")
            {
                return true;
            }

        }
        return false;
    }




}
