using System;
using System.IO;
using UnityEngine;

// The start: builds the paint scene of a pack or the options scene, then does one action a line
// from standard input (README lists them)
if (args.Length == 0 || (args[0] == "paint") != (args.Length == 2) || (args[0] != "paint" && args[0] != "opciones")) {
	Console.WriteLine("usage: paint PACK (pack.varios, pack.selva, pack.granja, pack.transportes, pack.deportes, pack.monumentos) | opciones");
	return 2;
}
Application.persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "juego-pintura");
Console.WriteLine("persistent data folder: " + Application.persistentDataPath);
Anfitrion anfitrion = new Anfitrion(args[0] == "paint" ? Escenas.Pintura(args[1]) : Escenas.Opciones());
string linea;
while ((linea = Console.ReadLine()) != null) {
	Console.WriteLine("> " + linea);
	try {
		anfitrion.Ejecutar(linea);
	} catch (Exception e) {
		Console.WriteLine("error: " + e.Message);
	}
}
return 0;
