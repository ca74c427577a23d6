/*
 * Lets the owning client drag a card with the mouse and drop it onto a player area. While
 * dragging, the card follows the cursor under the main canvas. Collisions record which area it is
 * over. On release, it either joins that area and asks the server to play it, or returns to where
 * the drag started.
 */
using UnityEngine;
using Mirror;
public class DragDrop : NetworkBehaviour
{
    GameObject Canvas;
    private bool draggable = true;
    /// <summary>
    /// A card is accepted only if the area already holds fewer than this many children.
    /// </summary>
    private int maxCard = 3;
    private PlayerManager PlayerManager;
    private bool isDragging;
    private bool PowerPool;
	private bool overDropZone;
    private GameObject startParent;
    private GameObject dropZone;
    private Vector2 startPosition;
    // Start is called before the first frame update
    void Start()
    {
        Canvas = GameObject.Find("MainCanvas");
        // Cards owned by another client can never be dragged on this one.
        if(!hasAuthority)
        {
            draggable = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(isDragging)
        {
            transform.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            // Reparenting to the canvas keeps the card drawn above the areas while it moves;
            // passing true keeps its screen position.
            transform.SetParent(Canvas.transform, true);
        }
    }
    /// <summary>
    /// Only objects tagged "Player" count as drop areas; the last one entered is remembered.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            overDropZone = true;
            dropZone = collision.gameObject;
        }
    }
    /// <summary>
    /// Leaving any collider clears the area, even one that was not a drop area.
    /// </summary>
    void OnCollisionExit2D(Collision2D collision)
    {
        overDropZone = false;
        dropZone = null;
    }
    public void BeginDrag()
    {
        if(!draggable)
        {
            return;
        }
        isDragging = true;
        startParent = this.transform.parent.gameObject;
        // The parent and position are saved so a rejected drop can put the card back.
        startPosition = this.transform.position;
    }
    public void EndDrag()
    {
        if(!draggable)
        {
            return;
        }
        isDragging = false;
        if(overDropZone == true && dropZone.transform.childCount < maxCard)
        {
            this.transform.SetParent(dropZone.transform, false);
            
            //Getting Player 
            PlayerManager = NetworkClient.connection.identity.GetComponent<PlayerManager>();

            // Both own and enemy area names map to the same zone; RpcShowCard then places the card
            // on the owner's or the enemy side by ownership.
            if(dropZone.name == "BackDropZone" || dropZone.name == "EnemyBackDropZone")
            {
                PlayerManager.PlayCard(this.gameObject, "Back");
                return;
            }
            else if(dropZone.name == "FrontDropZone" || dropZone.name == "EnemyFrontDropZone")
            {
                PlayerManager.PlayCard(this.gameObject, "Front");
                return;
            }
        }
        else
        {
            // Restores the saved parent without keeping world position, so the card returns into
            // its original layout.
            this.transform.position = startPosition;
            this.transform.SetParent(startParent.transform, false);
        }
    }
}
