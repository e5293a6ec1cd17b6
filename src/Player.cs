/*
 * Handles aiming and shooting. In drag mode, chosen by GameValues.isdrag, the crosshair follows
 * the virtual joystick axes and stays inside the camera view. Otherwise each shot aims at the
 * pointer. shoot counts shots against reloadcapacity and locks firing for the fire and reload clip
 * lengths. It then dispatches on the hit object's tag to score, lives or game over through
 * GameGUI, and shows the dog for 2 seconds on duck hits.
 */
using UnityEngine;

public class Player : MonoBehaviour
{ 
    public GameObject crosshair,coin,fireeffect,dog;
    public float sensitivity = 2;
    Vector3 max, min,mouseposition;
    int firecount;
    float fireTime;
    Movement movement;
    Camera cam;
    void Start()
    {
        cam = Camera.main;
        if (GameValues.isdrag)
        {
            crosshair.SetActive(true);
            // Viewport corners (0,0) and (1,1) converted to world space give the clamp bounds,
            // computed once here.
            min = cam.ViewportToWorldPoint(Vector3.zero);
            max = cam.ViewportToWorldPoint(new Vector3(1, 1, 0));
        }
        else
        {
            crosshair.SetActive(false);
        }
        // Replaces the menu's value with the stored Bullets count (1, 3, 5, 7 or 9), which becomes
        // the number of shots before each reload.
        GameValues.reloadcapacity = PlayerPrefs.GetInt("Bullets");
        firecount = 0;
    }

    void Update()
    {
        if (GameValues.isdrag)
        {
            crosshair.transform.Translate(CnControls.CnInputManager.GetAxis("Horizontal") * sensitivity * Time.deltaTime, CnControls.CnInputManager.GetAxis("Vertical") * sensitivity * Time.deltaTime, 0);
            crosshair.transform.position = new Vector3(Mathf.Clamp(crosshair.transform.position.x, min.x, max.x), Mathf.Clamp(crosshair.transform.position.y, min.y, max.y), 0);
        }
    }

    public void shoot()
    {
        // Shots are ignored until fireTime has passed and once the game is over.
        if (Time.time > fireTime && !GameGUI.instance.isgameover)
        {
            firecount++;
            GameGUI.instance.reducebullets(firecount);
            RaycastHit2D hit;
            if (GameValues.isdrag)
            {
                hit = Physics2D.Raycast(crosshair.transform.position, -crosshair.transform.forward, 20);
                Instantiate(fireeffect, crosshair.transform.position, Quaternion.identity);
            }
            else
            {
                mouseposition = cam.ScreenToWorldPoint(Input.mousePosition);
                hit = Physics2D.Raycast(mouseposition, cam.transform.forward, 20);
                Instantiate(fireeffect, mouseposition, Quaternion.identity);
            }

            SoundManager.instance.playfiresound();
            // On the shot that reaches capacity, for example the third with capacity 3, firing is
            // locked for the fire clip plus the reload clip. The reload sound is scheduled after
            // the fire clip, and the count restarts at 0.
            if (firecount == GameValues.reloadcapacity)
            {
                fireTime = Time.time + SoundManager.instance.firesound.length + SoundManager.instance.reloadsound.length;
                // With capacity 1 every shot reloads, so the reloading text is never shown.
                if (GameValues.reloadcapacity!=1)
                {
                    GameGUI.instance.reloadingtext.gameObject.SetActive(true);
                }
                Invoke("reloadgun", SoundManager.instance.firesound.length + SoundManager.instance.reloadsound.length);
                Invoke("reloadsound", SoundManager.instance.firesound.length);
                firecount = 0;
            }
            if (hit)
            {
                if (hit.transform.CompareTag("Duck"))
                {
                    movement = hit.transform.GetComponent<Movement>();
                    movement.die();
                    GameGUI.instance.updatescore();
                    dog.SetActive(true);
                    SoundManager.instance.DogBarksound();
                    // Cancelling first restarts the 2-second timer, so rapid hits keep the dog
                    // visible.
                    CancelInvoke("stopdog");
                    Invoke("stopdog", 2);
                }
                else if (hit.transform.CompareTag("Duck2"))
                {
                    Duck duck = hit.transform.GetComponent<Duck>();
                    duck.die();
                    GameGUI.instance.updatescore();
                    dog.SetActive(true);
                    SoundManager.instance.DogBarksound();
                    CancelInvoke("stopdog");
                    Invoke("stopdog", 2);
                }
                //Enemy
                else if (hit.transform.CompareTag("Enemy"))
                {
                    movement = hit.transform.GetComponent<Movement>();
                    movement.die();
                    // In wave mode an Enemy hit ends the game. isgameover is set at once so the
                    // check in shoot blocks further shots during the 2-second delay before
                    // gameover.
                    if (GameValues.levelno == 1)
                    {
                        GameGUI.instance.isgameover = true;
                        Invoke("wrongbird", 2f);
                    }
                    else
                    {
                        GameGUI.instance.reducelife(1);
                        GameGUI.instance.birdscount++;
                    }
                }
                //Ostrich
                else if (hit.transform.CompareTag("Friend"))
                {
                    hit.transform.GetComponent<Ostrich>().die();
                    GameGUI.instance.reducelife(-3);
                }
            }
        }
    }

    void reloadsound()
    {
        SoundManager.instance.playreloadsound();
    }

    void reloadgun()
    {
        // Passes the current count, which was reset to 0 on the reload shot.
        GameGUI.instance.reducebullets(firecount);
        if (GameValues.reloadcapacity != 1)
        {
            GameGUI.instance.reloadingtext.gameObject.SetActive(false);
        }
    }

    void wrongbird()
    {
        GameGUI.instance.gameover();
    }

    void stopdog()
    {
        dog.SetActive(false);
    }
}
