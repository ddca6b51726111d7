/*
 * Moves a 2D player body from the horizontal input axis, turns its sprite to face the pressed
 * direction, and applies an upward impulse while the body touches any collider and a jump key is
 * held. On start it restores the X and Y of the object tagged pla_g from device preferences, which
 * the save code writes. Setting velocity, turning and jumping all require controlEnabled to be
 * exactly 1.
 */
using UnityEngine;

public class Player_Control : MonoBehaviour
{
    private Rigidbody2D body;
    private float horizontalInput;
    public float speed;
    public float jumpForce;
    private BoxCollider2D boxCollider;
    public GameObject playerSprite;
    private float verticalInput;
    /// <summary>
    /// Input moves the body and jumps only while this equals 1; any other value leaves the body to
    /// physics alone.
    /// </summary>
    public float controlEnabled;
    private float x;
    // Start is called before the first frame update
    void Start()
    {
        body=GetComponent<Rigidbody2D>();
        boxCollider=GetComponent<BoxCollider2D>();
        if(PlayerPrefs.HasKey("playerX_"))
        {
        // Only X comes from the stored value; Y keeps the current position and Z is forced to 0.
        // HasKey was just checked, so the GetFloat fallback is not reached.
        GameObject.FindGameObjectWithTag("pla_g").transform.position= new Vector3(PlayerPrefs.GetFloat("playerX_",GameObject.FindGameObjectWithTag("pla_g").transform.position.x),GameObject.FindGameObjectWithTag("pla_g").transform.position.y,0);
        print("X");
        }
        if(PlayerPrefs.HasKey("playerY_"))
        {
        GameObject.FindGameObjectWithTag("pla_g").transform.position= new Vector3(GameObject.FindGameObjectWithTag("pla_g").transform.position.x,PlayerPrefs.GetFloat("playerY_",GameObject.FindGameObjectWithTag("pla_g").transform.position.y),0);
        print("Y");
        }
    }
        //ЭТОТ УЧАСТОК ФИЗИКИ
    void FixedUpdate()
    {
        //Установка скорости
        if(controlEnabled==1)
        {
        horizontalInput=Input.GetAxis("Horizontal");//Ось х
        verticalInput=Input.GetAxis("Vertical");//Ось y
        // Only horizontal velocity is overwritten, so gravity and jump impulses keep control of
        // the vertical speed.
        body.velocity=new Vector2(horizontalInput*speed,body.velocity.y);//Перемещение
        }
        //Изменение направления взгляда в зависимости от перемещения
        // Стрелка вправо, D
        if(Input.GetKey(KeyCode.RightArrow)||Input.GetKey(KeyCode.D))
        {
            if(controlEnabled==1)
        {
        playerSprite.GetComponent<SpriteRenderer>().flipX=false;
        }
        }
        // Стрелка влево, A
        if(Input.GetKey(KeyCode.LeftArrow)||Input.GetKey(KeyCode.A))
        {
            if(controlEnabled==1)
        {
        playerSprite.GetComponent<SpriteRenderer>().flipX=true;
        }
        }
    }
    //Условия прыжка
    private void OnCollisionStay2D(Collision2D other)
    {
        // Пробел, Стрелка вверх, w
        if(Input.GetKey(KeyCode.UpArrow)||Input.GetKey(KeyCode.Space)||Input.GetKey(KeyCode.W))
        {
            if(controlEnabled==1)//Проверка состояния
            {
            // OnCollisionStay2D fires on every physics step that a contact persists, so holding
            // the key adds this impulse again on each of those steps.
            body.AddForce(Vector2.up*jumpForce,ForceMode2D.Impulse);//Прыжок
            }
        }
    }
}
