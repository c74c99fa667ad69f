/*
 * Plays each scene through the example's text commands, the same lines a player would type, and
 * checks the objects and static values those commands leave behind. Orden feeds lines to
 * Comandos.Ejecutar, and the small helpers find objects in the active scene by name and read their
 * components. Counters, the respawn point, Time.timeScale, Comandos.salir and the saved record
 * outlive a single test. Inicio and Nivel therefore reset them before play starts, and Nivel then
 * goes from the menu through the tutorial into PrimerNivel.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Cada prueba juega su escena con las órdenes del ejemplo, como las escribiría un jugador.
public class PruebasJuego
{
    static void Orden(params string[] lineas)
    {
        foreach (var linea in lineas)
        {
            Comandos.Ejecutar(linea);
        }
    }

    /// <summary>
    /// Returns null when no object has that name, which is how the tests check that something was
    /// destroyed; when names are duplicated, the first object wins.
    /// </summary>
    static GameObject Objeto(string nombre) => SceneManager.GetActiveScene().objects.FirstOrDefault(g => g.name == nombre);
    /// <summary>
    /// Throws if the object is gone, because GetComponent is then called on null.
    /// </summary>
    static T De<T>(string nombre) => Objeto(nombre).GetComponent<T>();
    static string Escena => SceneManager.GetActiveScene().name;
    /// <summary>
    /// Counts the enabled images among Vida0 to Vida4; with Media the level starts at 3.
    /// </summary>
    static int Corazones => Enumerable.Range(0, 5).Count(i => De<Image>("Vida" + i).enabled);
    static Vector2 Velocidad(string nombre) => De<Rigidbody2D>(nombre).velocity;
    static bool Animacion(string nombre, string parametro) => De<Animator>(nombre).parameters.GetValueOrDefault(parametro);

    static void Inicio()
    {
        // A test that paused leaves time stopped, so it is set back to 1 before each start.
        Time.timeScale = 1;
        Comandos.Empezar();
    }

    static void Nivel(string dificultad = "Media")
    {
        // Coin and scroll counts and the respawn point are static, and without this reset a
        // previous test's pickups and bell would carry over. A keyed frame then skips the tutorial
        // video, as J4 shows with E.
        RecogerMonedas.reiniciarMonedas();
        RecogerPergamino.reiniciarPergaminos();
        CampanaManager.coordenadaX = -10;
        CampanaManager.coordenadaY = -2;
        Inicio();
        Orden("llama Menu seleccionarDificultad" + dificultad, "frame Space");
    }

    [Fact]
    public void J1_ElMenuDeInicioCambiaDePanelYSale()
    {
        Inicio();
        string[] paneles = { "PanelMenu", "PanelAjustes", "PanelDificultad" };
        // Joins the names of every active panel, so one assert proves that exactly that panel is
        // shown.
        string Visibles() => string.Join(" ", paneles.Where(p => Objeto(p).activeSelf));
        Assert.Equal("PanelMenu", Visibles());
        Orden("llama Menu mostrarSettings");
        Assert.Equal("PanelAjustes", Visibles());
        Orden("llama Menu mostrarElegirDificultad");
        Assert.Equal("PanelDificultad", Visibles());
        Orden("llama Menu mostrarMenuInicio");
        Assert.Equal("PanelMenu", Visibles());
        // salir is static and may already be true from an earlier test.
        Comandos.salir = false;
        Orden("llama Menu salir");
        Assert.True(Comandos.salir);
    }

    [Fact]
    public void J2_LaDificultadFijaMultiplicadorTiempoYVidas()
    {
        // Each row holds a difficulty, the expected multiplier, the timer seconds and the starting
        // hearts; for example, Dificil gives 3, 100 s and 1 heart.
        foreach (var (dificultad, multiplicador, tiempo, vidas) in new[] { ("Facil", 0.5f, 260, 5), ("Media", 1.5f, 180, 3), ("Dificil", 3f, 100, 1) })
        {
            Inicio();
            Orden("llama Menu seleccionarDificultad" + dificultad);
            Assert.Equal("Tutorial", Escena);
            Assert.Equal(multiplicador, MenuInicio.multiplicador);
            Assert.Equal(tiempo, Temporizador.TIEMPO_NORMAL);
            Orden("frame Space");
            Assert.Equal(vidas, Corazones);
        }
    }

    [Fact]
    public void J3_ElDeslizadorYElBotonDeSilencio()
    {
        Inicio();
        Orden("llama Musica ControlMusica 0.1");
        Assert.True(Escenas.mezclador.GetFloat("Volumen", out var volumen));
        // The third argument is decimal precision, so the volume must equal -20 to three places.
        Assert.Equal(-20f, volumen, 3);
        Orden("llama Musica AlternarMuteo");
        Assert.True(De<AudioSource>("Musica").mute);
        Assert.Equal("mute", De<Image>("BotonMute").sprite.name);
        Orden("llama Musica AlternarMuteo");
        Assert.False(De<AudioSource>("Musica").mute);
        Assert.Equal("sonido", De<Image>("BotonMute").sprite.name);
    }

    [Fact]
    public void J4_ElVideoSeSaltaConUnaTeclaOTermina()
    {
        Inicio();
        Orden("llama Menu seleccionarDificultadMedia", "frame E");
        Assert.Equal("PrimerNivel", Escena);
        Inicio();
        // The game is still on the tutorial after 48.98 s and in the level after 0.02 s more, so
        // the switch happens at 49 s of waiting.
        Orden("llama Menu seleccionarDificultadMedia", "espera 48.98");
        Assert.Equal("Tutorial", Escena);
        Orden("espera 0.02");
        Assert.Equal("PrimerNivel", Escena);
    }

    [Fact]
    public void J5_ElJugadorAndaSaltaYSeDeslizaPorLaPared()
    {
        Nivel();
        Orden("frame eje=-1");
        Assert.Equal(new Vector2(-5, 0), Velocidad("Jugador"));
        Assert.Equal(-1, Objeto("Jugador").transform.localScale.x);
        Assert.True(Animacion("Jugador", "andando"));
        Orden("pon Jugador -10.2 -2", "frame eje=-1");
        Assert.Equal(new Vector2(0, 0), Velocidad("Jugador"));
        Orden("frame Space");
        Assert.Equal(4, Velocidad("Jugador").y);
        // Up at y = 5, two Space frames end with a vertical speed of 8, twice the grounded jump of
        // 4.
        Orden("pon Jugador 0 5", "frame Space", "frame Space");
        Assert.Equal(8, Velocidad("Jugador").y);

        Orden("pon Jugador 11 3", "frame eje=1");
        Assert.True(Animacion("Jugador", "deslizando"));
        Assert.True(De<ParticleSystem>("particulas").isPlaying);
        // A jump off the wall pushes away at -3 and keeps that speed, instead of the -5 that
        // leftward input gives, until 0.2 s have passed.
        Orden("frame Space eje=1");
        Assert.Equal(-3, Velocidad("Jugador").x);
        Orden("frame eje=-1");
        Assert.Equal(-3, Velocidad("Jugador").x);
        Orden("espera 0.2", "frame eje=-1");
        Assert.Equal(-5, Velocidad("Jugador").x);
    }

    [Fact]
    public void J6_LaCamaraYElFondoSiguenAlJugador()
    {
        Nivel();
        Orden("pon Jugador 3 20", "frame");
        Assert.Equal(new Vector3(3, 20, -1), Objeto("Camara").transform.position);
        Assert.Equal(new Vector3(3, 12, 3), Objeto("Fondo").transform.position);
    }

    [Fact]
    public void J7_UnaMonedaSumaMonedaYMunicion()
    {
        Nivel();
        Orden("toca Jugador Moneda1");
        Assert.Equal("1 X", De<Text>("Monedas").text);
        Assert.Equal(1, CrearBola.municion);
        // The coin hides at once but stays until 0.2 s later while its sound plays; a coin touched
        // by anything but the player adds nothing.
        Assert.False(De<Renderer>("Moneda1").enabled);
        Assert.True(De<AudioSource>("Moneda1").isPlaying);
        Orden("espera 0.2");
        Assert.Null(Objeto("Moneda1"));
        Orden("toca Moneda2 Reptante");
        Assert.Equal(1, RecogerMonedas.monedas);
    }

    [Fact]
    public void J8_CincoPergaminosAbrenLaPuerta()
    {
        Nivel();
        // With four of the five scrolls, the door stays unflipped and touching it keeps the level
        // going; the picked scrolls are destroyed 0.8 s later.
        Orden("toca Jugador Pergamino1", "toca Jugador Pergamino2", "toca Jugador Pergamino3", "toca Jugador Pergamino4", "frame");
        Assert.Equal("4 X", De<Text>("Pergaminos").text);
        Assert.False(De<Renderer>("Brillo1").enabled);
        Orden("toca Jugador Puerta");
        Assert.False(De<SpriteRenderer>("Puerta").flipX);
        Assert.Equal("PrimerNivel", Escena);
        Orden("espera 0.8");
        Assert.Null(Objeto("Pergamino1"));
        Orden("toca Jugador Pergamino5", "frame");
        // The fifth scroll flips the door's sprite, and the door then ends the level, with the
        // timer's value saved as tiempoFinal.
        Assert.True(De<SpriteRenderer>("Puerta").flipX);
        Orden("toca Jugador Puerta");
        Assert.Equal("Resultado", Escena);
        Assert.Equal(Temporizador.tiempo, AbrirPuerta.tiempoFinal);
    }

    [Fact]
    public void J9_ElTemporizadorCuentaYTerminaElNivel()
    {
        Nivel("Dificil");
        Orden("frame");
        // Dificil gives 100 s, shown as 99s after the first frame; the level ends between 99.9 and
        // 100.1 s.
        Assert.Equal("99s", De<Text>("Tiempo").text);
        Orden("espera 99.9");
        Assert.Equal("PrimerNivel", Escena);
        Orden("espera 0.2");
        Assert.Equal("NivelFinalizado", Escena);
    }

    [Fact]
    public void J10_LaBolaDeFuegoGastaMunicionYMataAlEnemigo()
    {
        Nivel();
        Orden("frame E");
        // With no ammo, E fires nothing; two coins give 2 shots, and one shot leaves the label at
        // 1.
        Assert.Null(Objeto("Bola(Clone)"));
        Orden("toca Jugador Moneda1", "toca Jugador Moneda2", "frame E", "frame");
        Assert.Equal("1", De<Text>("Balas").text);
        Assert.Equal(Objeto("mano").transform.position, Objeto("Bola(Clone)").transform.position);
        // The ball starts at the hand and flies at 7 in the facing direction: +7 here, and -7
        // after turning left below.
        Assert.Equal(new Vector2(7, 0), Velocidad("Bola(Clone)"));
        Orden("toca Bola(Clone) Reptante");
        // Hitting the crawler starts its death animation, plays the explosion clip on the
        // crawler's source and removes the ball; a ball that hits nothing is gone after 2 s.
        Assert.True(Animacion("Reptante", "Muerte"));
        Assert.Equal("explosion", De<AudioSource>("Reptante").clip.name);
        Assert.Null(Objeto("Bola(Clone)"));
        Orden("frame E eje=-1", "frame");
        Assert.Equal(new Vector2(-7, 0), Velocidad("Bola(Clone)"));
        Orden("espera 2");
        Assert.Null(Objeto("Bola(Clone)"));
    }

    [Fact]
    public void J11_LosEnemigosPatrullanSiguenVuelanYMuerenPisados()
    {
        Nivel();
        Orden("sale Reptante Plataforma", "frame");
        // After sale Reptante Plataforma the crawler turns round, with speed -1 and scale x of -1.
        Assert.Equal(-1, Velocidad("Reptante").x);
        Assert.Equal(-1, Objeto("Reptante").transform.localScale.x);
        Assert.False(Animacion("Perseguidor", "seguir"));
        Orden("pon Jugador 3 -2", "frame");
        Assert.True(Animacion("Perseguidor", "seguir"));
        Assert.True(De<SpriteRenderer>("Perseguidor").flipX);
        Assert.True(Objeto("Perseguidor").transform.position.x > 0);
        Orden("espera 1");
        // The flyer heads from (3, 4) toward (8, 4) at speed 2, so after 1 s it is near 3 + 2 × 1
        // = 5.
        Assert.InRange(Objeto("Volador").transform.position.x, 5f, 5.1f);
        Assert.True(De<SpriteRenderer>("Volador").flipX);

        // A side contact with normal (1, 0) does not kill; the loop below stomps each enemy from
        // above, with normal (0, -1).
        Orden("toca Reptante Jugador 1 0");
        Assert.Equal("damage", Objeto("Reptante").tag);
        Assert.False(Animacion("Reptante", "Muerte"));
        foreach (var (enemigo, evento) in new[] { ("Reptante", "muerteCrawlid"), ("Perseguidor", "muerteHuskHornhead"), ("Volador", "muerteArmouredSquit") })
        {
            // Zeroed so that the 6 checked below is the stomp's rebound alone; after each stomp,
            // the named animation event removes the enemy.
            De<Rigidbody2D>("Jugador").velocity = default;
            Orden("toca " + enemigo + " Jugador 0 -1");
            Assert.Equal("Untagged", Objeto(enemigo).tag);
            Assert.True(Animacion(enemigo, "Muerte"));
            Assert.Equal(6, Velocidad("Jugador").y);
            Orden("llama " + enemigo + " " + evento);
            Assert.Null(Objeto(enemigo));
        }
    }

    [Fact]
    public void J12_UnGolpeOUnaCaidaQuitanUnaVida()
    {
        Nivel();
        // A side hit costs one of Media's 3 hearts and knocks the player back with velocity (5,
        // 5); input is ignored for just under 0.5 s, and then -5 returns.
        Orden("toca Jugador Pinchos -1 0");
        Assert.Equal(2, Corazones);
        Assert.True(Animacion("Jugador", "Golpe"));
        Assert.Equal("golpe", De<AudioSource>("Jugador").clip.name);
        Assert.Equal(new Vector2(5, 5), Velocidad("Jugador"));
        Orden("espera 0.48", "frame eje=-1");
        Assert.Equal(new Vector2(5, 5), Velocidad("Jugador"));
        Orden("frame eje=-1");
        Assert.Equal(new Vector2(-5, 5), Velocidad("Jugador"));
        // Falling into the pit costs a heart and puts the player back at the respawn point (-10,
        // -2); two more hits end the level, and Dificil's single heart is lost to one hit.
        Orden("pon Jugador 22 -5", "toca Jugador Foso 0 1");
        Assert.Equal(1, Corazones);
        Assert.Equal(new Vector3(-10, -2, 0), Objeto("Jugador").transform.position);
        Orden("toca Jugador Pinchos 0 1", "toca Jugador Foso 0 1");
        Assert.Equal("NivelFinalizado", Escena);

        Nivel("Dificil");
        Orden("toca Jugador Pinchos 0 1");
        Assert.Equal("NivelFinalizado", Escena);
    }

    [Fact]
    public void J13_LaCampanaRellenaLasVidasYGuardaElPunto()
    {
        Nivel();
        // Two hits leave 1 heart; the bell refills the hearts to 3, its ring animation is off
        // again after 2 s, and the respawn point moves to the bell at (5, -2).
        Orden("toca Jugador Pinchos 0 1", "toca Jugador Pinchos 0 1", "toca Jugador Campana");
        Assert.Equal(3, Corazones);
        Assert.Equal(PerderVida.vidaInicial, PerderVida.vidaActual);
        Assert.True(Animacion("Campana", "tocaCampana"));
        Assert.Equal("campana", De<AudioSource>("Campana").clip.name);
        Orden("espera 2");
        Assert.False(Animacion("Campana", "tocaCampana"));
        Orden("toca Jugador Foso 0 1");
        Assert.Equal(new Vector3(5, -2, 0), Objeto("Jugador").transform.position);
    }

    [Fact]
    public void J14_LaPuntuacionYElRecordSeGuardan()
    {
        // Record is set to 0 so that this run's score becomes the record.
        PlayerPrefs.SetInt("Record", 0);
        Nivel();
        Orden("toca Jugador Moneda1", "toca Jugador Pergamino1", "toca Jugador Pergamino2", "toca Jugador Pergamino3",
            "toca Jugador Pergamino4", "toca Jugador Pergamino5", "espera 10", "toca Jugador Puerta");
        // The score is (tiempoFinal + 100) × 1.5, where 1.5 matches Media's multiplier in J2; a
        // final time of 170 would give (170 + 100) × 1.5 = 405.
        int puntos = (int)((AbrirPuerta.tiempoFinal + 100) * 1.5f);
        Assert.Equal("Tu puntuación: " + puntos, De<Text>("TextoPuntuacion").text);
        Assert.Equal("Record: " + puntos, De<Text>("Record").text);
        // The record is written to a PlayerPrefs file in the working directory, which is deleted
        // here so that later runs start without it.
        Assert.Contains("Record=" + puntos, File.ReadAllText("PlayerPrefs"));
        File.Delete("PlayerPrefs");

        // restart replays the level with the counters at 0 and the difficulty kept; a second
        // finish without the coin leaves the record text at the first score.
        Orden("llama Puntuacion restart");
        Assert.Equal("PrimerNivel", Escena);
        Assert.Equal(0, RecogerMonedas.monedas + RecogerPergamino.pergaminos);
        Assert.Equal(MenuInicio.Dificultad.Media, MenuInicio.dificultadActual);
        Orden("toca Jugador Pergamino1", "toca Jugador Pergamino2", "toca Jugador Pergamino3",
            "toca Jugador Pergamino4", "toca Jugador Pergamino5", "toca Jugador Puerta");
        Assert.Equal("Record: " + puntos, De<Text>("Record").text);
        Orden("llama Puntuacion menu");
        Assert.Equal("Inicio", Escena);
    }

    [Fact]
    public void J15_LaPausaParaElTiempo()
    {
        Nivel();
        Orden("toca Jugador Moneda1", "frame", "frame Escape");
        // Escape shows the pause panel and stops time, so the timer does not move during a 1 s
        // wait; a second Escape hides the panel.
        Assert.True(Objeto("PanelPausa").activeSelf);
        Assert.Equal(0, Time.timeScale);
        var tiempo = Temporizador.tiempo;
        Orden("espera 1");
        Assert.Equal(tiempo, Temporizador.tiempo);
        Orden("frame Escape");
        Assert.False(Objeto("PanelPausa").activeSelf);
        // Reanudar restores time so the timer runs again; Menu returns to Inicio with time running
        // and the coin count reset.
        Orden("frame Escape", "llama Pausa Reanudar", "frame");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Temporizador.tiempo < tiempo);
        Orden("frame Escape", "llama Pausa Menu");
        Assert.Equal("Inicio", Escena);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, RecogerMonedas.monedas);
        Nivel();
        Comandos.salir = false;
        Orden("llama Pausa Salir");
        Assert.True(Comandos.salir);
    }
}
