using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace New_World_Creation
{
    public partial class Inventory
    {
        void updateMainInventory() { throw new NotImplementedException(); }
    }
}
