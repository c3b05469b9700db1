// Stand-in simple de la boucle de Unity, pas le moteur : ce qu'il faut à un hôte (l'exemple, les tests)
// pour jouer les scripts comme Unity : les objets de la scène, les frames, les touches, les triggers,
// les coroutines, Invoke et les chargements de scène.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        //VARIABLES**************************************************************************

        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        // une coroutine en attente : d'une date du jeu, ou de la fin de la frame
        private class Routine
        {
            public IEnumerator body;
            public float resumeAt;
            public bool endOfFrame;
        }

        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static Scene? pendingScene;

        // les scènes dans l'ordre du build : le nom de chacune à son index
        internal static string[] BuildScenes { get; private set; }
        internal static Scene ActiveScene { get; private set; }

        // les objets de la scène active, dans l'ordre de leur création
        public static IReadOnlyList<GameObject> Objects => objects;

        // appelé à chaque scène chargée, pour que l'hôte la construise
        public static event Action<Scene> SceneLoaded;

        public static bool QuitRequested { get; internal set; }

        //MÉTHODES DE L'HÔTE*****************************************************************

        // repart de zéro sur la première scène du build
        public static void Reset(params string[] scenesInBuildOrder)
        {
            BuildScenes = scenesInBuildOrder;
            SceneLoaded = null;
            QuitRequested = false;
            Time.time = Time.deltaTime = 0;
            Input.down.Clear();
            Input.up.Clear();
            LoadScene(0);
            LoadPendingScene();
        }

        public static GameObject Find(string name) => objects.Find(found => found.name == name);

        // remplit un champ du script comme le fait la scène : public ou [SerializeField]
        public static void SetField(Component script, string fieldName, object value)
        {
            FieldInfo field = script.GetType().GetField(fieldName, Members);
            if (!field.IsPublic && !field.IsDefined(typeof(SerializeField)))
                throw new ArgumentException(fieldName + " is not serialized");
            field.SetValue(script, value);
        }

        // une touche (KeyCode) ou un bouton (son nom), vu par la frame suivante
        public static void Press(object keyOrButton) { Input.down.Add(keyOrButton); }
        public static void Release(object keyOrButton) { Input.up.Add(keyOrButton); }

        // une frame : OnEnable et Start, Update, les coroutines et Invoke dus, puis celles de fin de frame
        public static void RunFrame(float deltaTime)
        {
            LoadPendingScene();
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;

            List<MonoBehaviour> scripts = objects.SelectMany(created => created.Components<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour script in scripts)
            {
                bool active = script.gameObject.activeInHierarchy;
                // This stub calls OnEnable at the start of the frame after the object becomes
                // active, while Unity calls it as soon as the script becomes active.
                if (active && !script.enabledBefore)
                    Call(script, "OnEnable");
                script.enabledBefore = active;
                if (active && !script.started)
                {
                    script.started = true;
                    Call(script, "Start");
                }
            }
            foreach (MonoBehaviour script in scripts)
                if (script.gameObject.activeInHierarchy)
                    Call(script, "Update");

            Resume(routine => !routine.endOfFrame && routine.resumeAt <= Time.time);
            Resume(routine => routine.endOfFrame);
            Input.down.Clear();
            Input.up.Clear();
            LoadPendingScene();
        }

        // OnTriggerEnter2D sur les scripts de target ; celui qui rend un IEnumerator part en coroutine
        public static void TriggerEnter2D(GameObject target, Collider2D other)
        {
            foreach (MonoBehaviour script in target.Components<MonoBehaviour>().ToList())
                if (Call(script, "OnTriggerEnter2D", other) is IEnumerator routine)
                    StartCoroutine(routine);
        }

        //MÉTHODES DU STAND-IN***************************************************************

        internal static void Add(GameObject created) { objects.Add(created); }

        internal static void LoadScene(int buildIndex) { pendingScene = new Scene(BuildScenes[buildIndex], buildIndex); }

        internal static void StartCoroutine(IEnumerator body)
        {
            Routine routine = new Routine { body = body };
            if (Step(routine))
                routines.Add(routine);
        }

        internal static void Invoke(MonoBehaviour script, string methodName, float time)
        {
            StartCoroutine(Delayed(time, () => Call(script, methodName)));
        }

        private static IEnumerator Delayed(float time, Action action)
        {
            yield return new WaitForSeconds(time);
            action();
        }

        // avance la coroutine jusqu'à son prochain yield ; false quand elle est finie
        private static bool Step(Routine routine)
        {
            if (!routine.body.MoveNext())
                return false;
            routine.endOfFrame = routine.body.Current is WaitForEndOfFrame;
            routine.resumeAt = Time.time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
            return true;
        }

        private static void Resume(Predicate<Routine> due)
        {
            foreach (Routine routine in routines.FindAll(due))
                if (!Step(routine))
                    routines.Remove(routine);
        }

        private static object Call(MonoBehaviour script, string methodName, params object[] arguments)
        {
            MethodInfo method = script.GetType().GetMethod(methodName, Members);
            return method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }

        // la scène demandée remplace l'ancienne et ses objets ; l'hôte la construit
        private static void LoadPendingScene()
        {
            if (pendingScene is not Scene scene)
                return;
            pendingScene = null;
            objects.Clear();
            routines.Clear();
            EventSystem.current.SetSelectedGameObject(null);
            ActiveScene = scene;
            SceneLoaded?.Invoke(scene);
        }
    }
}
