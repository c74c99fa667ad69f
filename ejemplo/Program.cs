// Ejemplo: hace la parte del motor. Empieza en Inicio y lee una orden por línea (ver README).
Comandos.Empezar();
string linea;
while (!Comandos.salir && (linea = System.Console.ReadLine()) != null)
{
    Comandos.Ejecutar(linea);
}
