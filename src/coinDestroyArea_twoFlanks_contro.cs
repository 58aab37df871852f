/*
 * Passes objects entering this trigger to gameManager as a flank-area coin collection, but ignores
 * colliders tagged pushbox or wall.
 */
using UnityEngine;

public class coinDestroyArea_twoFlanks_contro : MonoBehaviour
{   //当金币到了该範圍需要有个回收
    private void OnTriggerEnter(Collider collisionInfo)
    {
        //不是碰撞到推动物体或者墙壁才会回收
        if (collisionInfo.tag == "pushbox" ||
            collisionInfo.tag == "wall")
        {
            return;
        }
        gameManager.Instance.coinCollect(collisionInfo.gameObject, logicManager.coinDestroyAreaType.twoFlanks);
    }
}
