/*
 * On a trigger hit, sends itemMessage to the touching object, where a missing receiver is ignored,
 * then sends "Dead" to this item's own components.
 */
using UnityEngine;

namespace Battle {
    [RequireComponent(typeof(Hit))]
    [RequireComponent(typeof(Die))]

    public class Item : BuMonoBehaviour {
        public string itemMessage;

        public void HitEnter(GameObject obj)
        {
            obj.SendMessage(this.itemMessage, SendMessageOptions.DontRequireReceiver);
            base.SendMessage("Dead");
        }
    }
}
