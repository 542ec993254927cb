/*
 * Keeps high scores as "name: score" text lines in a file resolved against the current directory:
 * Add appends a line, and GetData parses the lines back, lowest score first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RE_RE {
    public static class Highscore {
        private static string fileLocation = "HighscoreTable.txt";

        public static void Add(string name, int score) {
            using (var streamWriter = new System.IO.StreamWriter(fileLocation, true)) {
                streamWriter.WriteLine(name + ": " + score);
            }
        }

        public static List<Tuple<string, int>> GetData() {
            var tuples = new List<Tuple<string, int>>();
            if (!System.IO.File.Exists(fileLocation))
                return tuples;
            var lines = System.IO.File.ReadAllLines(fileLocation);
            foreach (var line in lines) {
                var parts = line.Split(':');
                // The name is the text before the first ':' and the score is the trimmed text
                // after it, which is why names containing ':' are refused at input.
                tuples.Add(Tuple.Create(parts[0], int.Parse(parts[1].Trim())));
            }

            // OrderBy is stable, so equal scores keep their file order.
            return tuples.OrderBy(x => x.Item2).ToList();
        }
    }
}
