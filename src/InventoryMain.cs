using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace New_World_Creation
{
    public partial class Inventory
    {
        /// <summary>
        /// The open inventory is the info view that drawInventory shows, so it is closed the same
        /// way: any face button, through updateOptions.
        /// </summary>
        void updateMainInventory()
        {
            updateOptions();
        }
    }
}
