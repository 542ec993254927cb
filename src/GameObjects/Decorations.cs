/*
 * Holds one template decoration for each listed texture, all loaded once in the static
 * constructor, and hands out copies picked at random so that two calls in a row never return the
 * same texture.
 */
using System.Collections.Generic;
using System.Drawing;

namespace RE_RE.GameObjects
{
    class Decorations
    {
        private static string[] Images;

        private static List<Decoration> decorations;
        private static System.Random Rand;

        private static int prevNum;




        static Decorations()
        {
            Images = new string[]
            {
                @"Textures/Painting.png" ,
                @"Textures/Torch.png",
                @"Textures/Spiderweb.png",
                @"Textures/Crack1.png",  
                @"Textures/Crack2.png" ,
                @"Textures/Chains.png" ,
                @"Textures/Drawing.png" ,
                @"Textures/Staff.png" ,
                @"Textures/Flag.png"
            };
            decorations = new List<Decoration>();
            Rand = new System.Random();
            prevNum = 0;

            foreach (var i in Images)
            {
                var decoration = new Decoration(Point.Empty);
                decoration.Image = Image.FromFile(i);
                decoration.ImageLocation = i;
                decorations.Add(decoration);
            }
        }

        /// <summary>
        /// Retries by recursion until the index differs from the previous pick; prevNum starts at
        /// 0, so the first call never returns the painting. Each result is a new Decoration
        /// reloaded from the template's file.
        /// </summary>
        public static Decoration GetRandomDecoration()
        {
            var newNum = Rand.Next(0, decorations.Count);
            if (newNum != prevNum)
                prevNum = newNum;
            else
                return GetRandomDecoration();
            return new Decoration(decorations[newNum]);
        }
    }
}
