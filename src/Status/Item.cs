/*
 * Inventory data: Item holds a list of ItemEntity records, each with a name, a countable flag and
 * an item type.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Status
{
    public class ItemEntity
    {
        public string name;
        public bool isCountable;
        public ItemType itemtype;
    }

    public class Item
    {
        public List<ItemEntity> list = new List<ItemEntity>();
    }

}
