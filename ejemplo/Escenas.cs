// Ejemplo: construye cada escena como la montaría su fichero de escena en Unity, con las
// referencias del inspector. El arte y los sonidos son marcadores en blanco con nombre.
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the objects of each scene by scene name and links their components the way a scene file's
/// inspector references would. Construir picks the builder for the scene; the builders create
/// everything through the small factories at the bottom and fill private serialized fields through
/// Campo. The AudioMixer is static, so every build of Inicio hands the same mixer to Musica, and
/// the tests read its values afterwards. PrimerNivel fixes the level's coordinates, which the tests
/// rely on.
/// </summary>
public static class Escenas
{
    /// <summary>
    /// Created once and shared by every build of the start scene; J3 reads the "Volumen" value from
    /// this same instance.
    /// </summary>
    public static readonly AudioMixer mezclador = new AudioMixer { name = "Mezclador" };

    /// <summary>
    /// A scene name not matched below builds nothing; the results scene and the level-finished
    /// scene share one setup.
    /// </summary>
    public static void Construir(string escena)
    {
        switch (escena)
        {
            case "Inicio":
                Inicio();
                break;
            case "Tutorial":
                Objeto("Video").AddComponent<video>();
                break;
            case "PrimerNivel":
                PrimerNivel();
                break;
            case "Resultado":
            case "NivelFinalizado":
                var puntuacion = Objeto("Puntuacion").AddComponent<Puntuacion>();
                // The score label is the object named TextoPuntuacion and the record label is the
                // one named Record; the tests look these texts up by those names.
                puntuacion.tiempoTxt = Texto("TextoPuntuacion");
                puntuacion.puntuacionTxt = Texto("Record");
                break;
        }
    }

    static void Inicio()
    {
        var menu = Objeto("Menu").AddComponent<MenuInicio>();
        menu.menu = Objeto("PanelMenu");
        menu.settings = Objeto("PanelAjustes");
        menu.elegirDificultad = Objeto("PanelDificultad");

        var musica = Objeto("Musica").AddComponent<Musica>();
        musica.audioMixer = mezclador;
        musica.audioSource = musica.gameObject.AddComponent<AudioSource>();
        musica.audioSource.clip = new AudioClip { name = "musica" };
        musica.audioSource.Play();
        musica.sonidoImagen = new Sprite { name = "sonido" };
        musica.muteImagen = new Sprite { name = "mute" };
        var boton = Objeto("BotonMute");
        musica.btn = boton.AddComponent<Button>();
        musica.btn.image = boton.AddComponent<Image>();
        musica.btn.image.sprite = musica.sonidoImagen;
    }

    static void PrimerNivel()
    {
        // The player spawns at (-10, -2), the same point the tests restore as CampanaManager's
        // respawn coordinates before each level.
        var jugador = Cuerpo("Jugador", -10, -2, "Player", "Default", 1, 2);
        Objeto("pie", 0, -1, padre: jugador.transform);
        var costado = Objeto("costado", 0.5f, 0, padre: jugador.transform);
        var mano = Objeto("mano", 0.7f, 0.3f, padre: jugador.transform);
        var mover = jugador.AddComponent<MoverPersonaje>();
        mover.costado = costado.transform;
        mover.anchoPersonaje = new Vector3(0.2f, 1.5f, 0);
        // particulas and velocidadRebote are private fields, so they are set through Campo; the
        // rebound speed 6 is the vertical speed the tests expect after an enemy is stomped.
        Campo(mover, "particulas", Objeto("particulas", 0, -1, padre: jugador.transform).AddComponent<ParticleSystem>());
        Campo(mover, "velocidadRebote", 6f);

        var bola = Objeto("Bola");
        // Taken out of the scene's object list, so it serves only as the template CrearBola
        // receives as lanzamientoBola; the tests look for fired copies under the name Bola(Clone)
        // and find none until one is launched.
        SceneManager.GetActiveScene().objects.Remove(bola);
        bola.AddComponent<Rigidbody2D>();
        Caja(bola, 0.5f, 0.5f);
        bola.AddComponent<LanzarBola>().audioClip = Sonido("explosion");
        var crearBola = jugador.AddComponent<CrearBola>();
        crearBola.bola = mano.transform;
        crearBola.lanzamientoBola = bola;
        crearBola.balas = Texto("Balas");
        crearBola.audioClip = Sonido("disparo");

        var perderVida = jugador.AddComponent<PerderVida>();
        perderVida.audioClip = Sonido("golpe");
        var campana = Objeto("Campana", 5, -2);
        Caja(campana, 1, 2, true);
        var campanaManager = campana.AddComponent<CampanaManager>();
        campanaManager.anim = campana.AddComponent<Animator>();
        campana.AddComponent<AudioSource>();
        campanaManager.audioClip = Sonido("campana");
        // Each of the five heart images goes into PerderVida's and CampanaManager's lists at the
        // same index, so losing and refilling lives act on the same images.
        for (int i = 0; i < 5; i++)
        {
            var vida = Objeto("Vida" + i).AddComponent<Image>();
            var contenedor = Objeto("Contenedor" + i).AddComponent<Image>();
            perderVida.vidas.Add(vida);
            perderVida.contenedores.Add(contenedor);
            campanaManager.vidas.Add(vida);
            campanaManager.contenedores.Add(contenedor);
        }

        // The named arguments set only the layer for the floor and the wall; the spikes and the
        // pit pass their tags, damage and Muerte, positionally and keep the Default layer.
        Caja(Objeto("Suelo", 0, -3.5f, capa: "suelo"), 40, 1);
        Caja(Objeto("Pared", 12, 2, capa: "pared"), 1, 10);
        Caja(Objeto("Pinchos", 0, -2.75f, "damage"), 1, 0.5f);
        Caja(Objeto("Foso", 22, -6, "Muerte"), 4, 1);
        Objeto("Temporizador").AddComponent<Temporizador>().textoTiempo = Texto("Tiempo");

        var monedas = Texto("Monedas");
        // Coins sit at x = -8 + 2i on the ground row y = -2: i = 1, 2, 3 gives -6, -4 and -2; the
        // scrolls below use 2i, which gives 2 through 10, and the door stands at 16.
        for (int i = 1; i <= 3; i++)
        {
            var moneda = Recogible("Moneda" + i, -8 + 2 * i).AddComponent<RecogerMonedas>();
            moneda.cantidadMonedas = monedas;
            moneda.audioClip = Sonido("moneda");
        }
        var pergaminos = Texto("Pergaminos");
        for (int i = 1; i <= 5; i++)
        {
            var pergamino = Recogible("Pergamino" + i, 2 * i).AddComponent<RecogerPergamino>();
            pergamino.cantidadPergaminos = pergaminos;
            pergamino.audioClip = Sonido("pergamino");
            // Each scroll owns its own glow particle child, with a Renderer that the tests check
            // is hidden once that scroll is picked up.
            pergamino.particula = Objeto("Brillo" + i, padre: pergamino.transform).AddComponent<ParticleSystem>();
            pergamino.particula.gameObject.AddComponent<Renderer>();
        }
        var puerta = Recogible("Puerta", 16);
        puerta.AddComponent<AbrirPuerta>();

        // The platform is a trigger, not a solid box; the crawler above it starts at y = 2.75, and
        // the tests take it off this trigger to turn it round.
        Caja(Objeto("Plataforma", 6, 2, "plataforma"), 4, 0.5f, true);
        var reptante = Cuerpo("Reptante", 6, 2.75f, "damage", "Enemigo", 1, 1).AddComponent<patrullar>();
        reptante.vel = 1;
        reptante.audioClip = Sonido("muerte");
        var perseguidor = Cuerpo("Perseguidor", 0, -2, "damage", "Enemigo", 1, 1).AddComponent<PatrullaSeguimientoScript>();
        Campo(perseguidor, "jugador", jugador.transform);
        perseguidor.audioClip = Sonido("muerte");
        var volador = Cuerpo("Volador", 3, 4, "damage", "Enemigo", 1, 1).AddComponent<PatrullarVolando>();
        Campo(volador, "vel", 2f);
        Campo(volador, "distanciaMin", 0.1f);
        Campo(volador, "puntosVuelo", new[] { Objeto("Punto1", 3, 4).transform, Objeto("Punto2", 8, 4).transform });
        volador.audioClip = Sonido("muerte");

        Objeto("Camara").AddComponent<CamaraScript>().personaje = jugador.transform;
        Objeto("Fondo").AddComponent<FondoScript>().personaje = jugador.transform;
        Objeto("Pausa").AddComponent<MenuPausa>().menuPausa = Objeto("PanelPausa");
    }

    /// <summary>
    /// Every object in the example comes through here; the tag defaults to Untagged, and the layer
    /// is looked up by name, so capa must be a layer name.
    /// </summary>
    static GameObject Objeto(string nombre, float x = 0, float y = 0, string tag = "Untagged", string capa = "Default", Transform padre = null)
    {
        var objeto = new GameObject(nombre) { tag = tag, layer = LayerMask.NameToLayer(capa) };
        objeto.transform.position = new Vector2(x, y);
        objeto.transform.parent = padre;
        return objeto;
    }

    static void Caja(GameObject objeto, float ancho, float alto, bool trigger = false)
    {
        var caja = objeto.AddComponent<BoxCollider2D>();
        caja.size = new Vector2(ancho, alto);
        caja.isTrigger = trigger;
    }

    // Un cuerpo con física, animaciones, sonido y sprite: el jugador y los enemigos.
    static GameObject Cuerpo(string nombre, float x, float y, string tag, string capa, float ancho, float alto)
    {
        var cuerpo = Objeto(nombre, x, y, tag, capa);
        cuerpo.AddComponent<Rigidbody2D>();
        cuerpo.AddComponent<Animator>();
        cuerpo.AddComponent<AudioSource>();
        cuerpo.AddComponent<SpriteRenderer>();
        Caja(cuerpo, ancho, alto);
        return cuerpo;
    }

    // Una moneda, un pergamino o la puerta: un sprite con sonido y un trigger sobre el suelo.
    static GameObject Recogible(string nombre, float x)
    {
        var objeto = Objeto(nombre, x, -2);
        objeto.AddComponent<SpriteRenderer>();
        objeto.AddComponent<AudioSource>();
        Caja(objeto, 1, 1, true);
        return objeto;
    }

    /// <summary>
    /// Each call makes a new object, so a label shared by several scripts, such as Monedas or
    /// Pergaminos, is made once and passed to all of them.
    /// </summary>
    static Text Texto(string nombre) => Objeto(nombre).AddComponent<Text>();

    /// <summary>
    /// Each call makes a new clip; only its name tells sounds apart, and the tests compare that
    /// name.
    /// </summary>
    static AudioClip Sonido(string nombre) => new AudioClip { name = nombre };

    // Un campo privado con [SerializeField], como lo rellena el serializador de Unity.
    static void Campo(object script, string nombre, object valor) =>
        script.GetType().GetField(nombre, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, valor);
}
