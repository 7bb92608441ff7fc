/*
 * Holds one inventory entry: an item number and a quantity stored as a byte, so 0 to 255.
 */
using Microsoft.Xna.Framework.Graphics;

namespace New_World_Creation
{
    public class InventorySlot
    {
        public ushort item;
        public byte quantity;
        public InventorySlot(ushort Item, byte Quantity)
        {
            item = Item;
            quantity = Quantity;
        }
        public InventorySlot() { }
    }
}
