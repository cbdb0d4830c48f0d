// The start: builds the scene and plays it from the commands typed on standard input, one a line (see README.md).
using System;
using UnityEngine;

Scene.Build();
Host.Frame();
Scene.Show();
for (string line; !Host.quit && (line = Console.ReadLine()) != null;)
{
    if (Scene.Do(line))
        Scene.Show();
    else
        Console.WriteLine("can't read \"" + line + "\": tap X Y, key K or wait S");
}
