/*
 * Reports every object entering this trigger to gameManager as a coin collection in the map area.
 */
using UnityEngine;

public class coinAllDestroyArea : MonoBehaviour
{
    private void OnTriggerEnter(Collider collisionInfo)
    {
        gameManager.Instance.coinCollect(collisionInfo.gameObject, logicManager.coinDestroyAreaType.map);
    }
}
