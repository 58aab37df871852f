/*
 * Passes any object colliding with this collider to gameManager as a main-area coin collection,
 * unless it is tagged pushbox or wall.
 */
using UnityEngine;

public class coinDestroyArea_main_contro : MonoBehaviour
{
    private void OnCollisionEnter(Collision collisionInfo)
    {
        //不是碰撞到推动物体或者墙壁才会回收
        if (collisionInfo.gameObject.tag == "pushbox" ||
            collisionInfo.gameObject.tag == "wall")
        {
            return;
        }
        gameManager.Instance.coinCollect(collisionInfo.gameObject, logicManager.coinDestroyAreaType.main);
    }
}
