// Ejemplo: convierte las órdenes escritas en teclas, clics y contactos, como haría Unity.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Runs typed orders against the active scene. Empezar hooks scene loading and quitting, then asks
/// for the Inicio scene and ends a frame, so the load, Cargada and Escenas.Construir happen at
/// once. Ejecutar picks the order by its first word and finds objects by name through Objeto. It
/// fakes calls and contacts with SendMessage and ends direct changes with Engine.EndFrame, so the
/// destroys and scene loads they cause take effect. Any exception prints its message, and quitting
/// sets salir, which stops the reading loop.
/// </summary>
public static class Comandos
{
    public static bool salir;

    public static void Empezar()
    {
        // Removing the handler before adding it keeps a second call from attaching it twice.
        SceneManager.sceneLoaded -= Cargada;
        SceneManager.sceneLoaded += Cargada;
        Application.quitting -= Salir;
        Application.quitting += Salir;
        SceneManager.LoadScene("Inicio");
        // LoadScene only records the name; EndFrame performs the load that raises sceneLoaded.
        Engine.EndFrame();
    }

    static void Cargada(Scene escena)
    {
        Console.WriteLine("escena " + escena.name);
        Escenas.Construir(escena.name);
    }

    static void Salir()
    {
        Console.WriteLine("salir");
        salir = true;
    }

    public static void Ejecutar(string linea)
    {
        // A blank line gives an empty array, so FirstOrDefault is null and the order is ignored.
        var p = linea.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (p.FirstOrDefault())
            {
                case null:
                    return;
                case "frame":
                    // Example: "frame eje=-1 Space" passes axis -1 and key Space; Frame ends with
                    // EndFrame itself, hence return rather than break.
                    var eje = p.FirstOrDefault(x => x.StartsWith("eje="));
                    Engine.Frame(eje == null ? 0f : float.Parse(eje.Substring(4)),
                        p.Skip(1).Where(x => x != eje).Select(Enum.Parse<KeyCode>).ToArray());
                    return;
                case "espera":
                    // Example: "espera 1" runs 1 / 0.02 = 50 frames.
                    for (int i = 0; i < Math.Round(float.Parse(p[1]) / 0.02f); i++)
                    {
                        Engine.Frame();
                    }
                    return;
                case "llama":
                    // The argument is a boxed float or null; SendMessage gives false when no
                    // script of the object has the method.
                    if (!Objeto(p[1]).SendMessage(p[2], p.Length > 3 ? float.Parse(p[3]) : null))
                    {
                        Console.WriteLine("no conozco el método " + p[2]);
                    }
                    break;
                case "toca":
                    // The normal needs both numbers; with fewer than two it stays (0, 0).
                    Tocar(Objeto(p[1]), Objeto(p[2]), p.Length > 4 ? new Vector2(float.Parse(p[3]), float.Parse(p[4])) : default);
                    break;
                case "sale":
                    Objeto(p[1]).SendMessage("OnTriggerExit2D", Objeto(p[2]).GetComponent<Collider2D>());
                    Objeto(p[2]).SendMessage("OnTriggerExit2D", Objeto(p[1]).GetComponent<Collider2D>());
                    break;
                case "pon":
                    Objeto(p[1]).transform.position = new Vector2(float.Parse(p[2]), float.Parse(p[3]));
                    break;
                case "ver":
                    // Without a name, every object of the active scene is described.
                    var objetos = p.Length > 1 ? new[] { Objeto(p[1]) } : SceneManager.GetActiveScene().objects.ToArray();
                    foreach (var g in objetos)
                    {
                        Console.WriteLine(Describir(g));
                    }
                    // Volumen is shown only once something has set it on the mixer.
                    Console.WriteLine("timeScale " + Time.timeScale + (Escenas.mezclador.GetFloat("Volumen", out var volumen) ? " Volumen " + volumen : ""));
                    break;
                default:
                    // An unknown order ends without EndFrame, so nothing further happens to the
                    // scene.
                    Console.WriteLine("no conozco la orden " + p[0]);
                    return;
            }
            Engine.EndFrame();
        }
        catch (Exception e)
        {
            // Errors thrown inside script methods reach here wrapped by reflection's Invoke, so
            // the inner message is the useful one.
            Console.WriteLine((e.InnerException ?? e).Message);
        }
    }

    /// <summary>
    /// Inactive objects are found too, unlike GameObject.Find.
    /// </summary>
    static GameObject Objeto(string nombre) =>
        SceneManager.GetActiveScene().objects.FirstOrDefault(g => g.name == nombre) ?? throw new Exception("no conozco el objeto " + nombre);

    // Con un trigger de por medio, los dos reciben OnTriggerEnter2D; si no, OnCollisionEnter2D con la normal, A primero.
    static void Tocar(GameObject a, GameObject b, Vector2 normal)
    {
        // Both objects need a Collider2D; a missing one throws here and Ejecutar prints the error.
        Collider2D colA = a.GetComponent<Collider2D>(), colB = b.GetComponent<Collider2D>();
        if (colA.isTrigger || colB.isTrigger)
        {
            a.SendMessage("OnTriggerEnter2D", colB);
            b.SendMessage("OnTriggerEnter2D", colA);
        }
        else
        {
            a.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = b, contacts = new[] { new ContactPoint2D { normal = normal } } });
            // B gets the reversed normal: (0, 1) for A gives (0, -1) for B.
            b.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = a, contacts = new[] { new ContactPoint2D { normal = normal * -1 } } });
        }
    }

    /// <summary>
    /// The first matching case wins, so SpriteRenderer must stay above Renderer; components with
    /// nothing to report add an empty string.
    /// </summary>
    static string Describir(GameObject g) =>
        $"{g.name} {(g.activeSelf ? "activo" : "inactivo")} {g.tag} {g.transform.position} {g.transform.localScale}" +
        string.Concat(g.GetComponents<Component>().Select(c => c switch
        {
            Text t => $" texto=\"{t.text}\"",
            Image i => i.enabled ? " imagen" + (i.sprite ? "=" + i.sprite.name : "") : "",
            SpriteRenderer r => (r.enabled ? "" : " oculto") + (r.flipX ? " flipX" : ""),
            Renderer r => r.enabled ? "" : " oculto",
            Rigidbody2D rb => " velocidad=" + rb.velocity,
            Animator a => string.Concat(a.parameters.Select(x => $" {x.Key}={x.Value}")),
            AudioSource s => (s.isPlaying ? " suena=" + s.clip.name : "") + (s.mute ? " mute" : ""),
            ParticleSystem ps => ps.isPlaying ? " particulas" : "",
            _ => ""
        }));
}
