/*
 * Handles a block the snake runs into. Start turns collisions between layers 8 and 9 back on, and
 * half a second later a non-end block turns on collision between its BoxCollider and each snake
 * section's collider. Only a block marked lastBlock reacts to the Player: it stops the snake,
 * scales it down, ends the level with its multiplier, spawns FX and destroys itself. UpdateEndTile
 * sets the multiplier and tile colour for end blocks, and a PlayerStopped event stops the snake.
 */
using UnityEngine;
using TMPro;

public class SH_Obstacle : MonoBehaviour
{
    public int hp;
    public TextMeshPro hpTxt;
    public GameObject blockFX;
    [Header("Level End")]
    public bool isLevelEnd;
    public bool lastBlock = false;
    public float multiplier;
    public GameObject multTile;
    public TextMeshPro multTxt;

    private void Start()
    {
        Physics.IgnoreLayerCollision(8, 9, false);
        Invoke("EnableCollider", 0.5f);
    }
    private void OnEnable()
    {
        EventManager.PlayerStopped += StopSnake;
    }
    private void OnDisable()
    {
        EventManager.PlayerStopped -= StopSnake;
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && lastBlock)
        {
            transform.GetComponent<BoxCollider>().enabled = false;
            SH_SnakeController.Instance.IsMoving = false;
            Break();
        }
    }
    private void Break()
    {
        transform.GetComponent<BoxCollider>().enabled = false;
        SH_SnakeController.Instance.ScaleDown();
        LevelHandler.Instance.EndLevel(multiplier);
        Instantiate(blockFX, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }
    private void StopSnake()
    {
        SH_SnakeController.Instance.IsMoving = false;
    }
    private void EnableCollider()
    {
        if (!isLevelEnd)
        {
            Physics.IgnoreLayerCollision(8, 9, true);
            for (int i = 0; i < SH_SnakeController.Instance.sectionsParent.childCount; i++)
            {
                Physics.IgnoreCollision(SH_SnakeController.Instance.sectionsParent.GetChild(i).GetComponent<BoxCollider>(), GetComponent<BoxCollider>(), false);
            }
            Physics.IgnoreLayerCollision(8, 9, false);
        }
    }
    public void UpdateEndTile(float mult, Color clr)
    {
        if(isLevelEnd)
        {
            // Keeps one minus the fractional part, rounded to tenths: mult 3.27 becomes 0.27, then
            // 0.73, then 7.3, rounds to 7, and ends as 0.7, shown as 0.7X. A whole number such as
            // 3 gives 1X.
            mult -= (int)mult;
            mult = 1 - mult;
            mult *= 10.0f;
            multiplier = Mathf.RoundToInt(mult);
            multiplier /= 10f;
            multTxt.text = multiplier.ToString() + 'X';
            multTile.transform.GetComponent<MeshRenderer>().material.color = clr;
        }
    }
}
