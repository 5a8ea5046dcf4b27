// The console start: loads the scene, then carries out each typed command and prints the game's
// state after it, until Application.Quit is called or input ends.
using System;
using UnityEngine;

Scene scene = new Scene();
Console.WriteLine(scene.State());
string line;
while(!Application.hasQuit && (line = Console.ReadLine()) != null){
	if(scene.Command(line)){
		Console.WriteLine(scene.State());
	}else{
		Console.WriteLine("commands: power, up, down, both, delete, send, wait S, louder S, quieter S, wheel A, aspect A, quit");
	}
}
