/*
 * Awards 100 points and removes this object's objective the first time the player touches it.
 * Awake sets the Animator speed to 0, which freezes its animation.
 */
using UnityEngine;

public class FruitsManager : MonoBehaviour
{
    private Animator animator;
    private bool isTouched;

    // Use this for initialization
    void Awake ()
    {
        GetComponent<Animator>().speed = 0f;
        isTouched = false;
    }

    void OnTriggerEnter(Collider player)
    {
        if (player.tag == "Player")
        {
            // In level 6 every entry is logged, not only the first.
            if (GameManager.lvlNo == 6)
                GameManager.recorder.LogEventName(GameManager.sessionID, EventNames.Names.flowerTouched, this.gameObject.name);
            if (!isTouched)
            {
                GameManager.playerScore = GameManager.playerScore + 100;
                GameManager.plus100.GetComponent<GainMessage>().PlayMessage(this.gameObject);
                GameManager.objectiveManager.DeleteObjective(this.gameObject);
                isTouched = true;
            }
        }
    }
}
