// Stand-in for the Unity player loop (Unity is not available here). The host drives it one fixed
// frame of 1/30 s at a time: level loads, Start, physics, Update, coroutines, animation,
// LateUpdate, OnGUI, end-of-frame coroutines, then the destroys that are due. Messages are called
// by reflection; an exception in one is logged and the frame goes on, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame here lasts exactly this long. In Unity, the frame time follows the real
        /// clock instead.
        /// </summary>
        public const float FrameTime = 1f / 30f;

        private static readonly List<GameObject> sObjects = new List<GameObject>();
        private static readonly List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
        private static readonly List<Component> sPreUpdateTickers = new List<Component>();
        private static readonly List<Component> sPostUpdateTickers = new List<Component>();
        private static readonly List<KeyValuePair<Object, float>> sDestroyQueue = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<string, MethodInfo> sMethodCache = new Dictionary<string, MethodInfo>();
        private static readonly List<KeyValuePair<string, Action>> sLevels = new List<KeyValuePair<string, Action>>();
        private static readonly List<string> sErrors = new List<string>();
        private static string sPendingLevel;
        private static int sStamp;

        /// <summary>Every message logged: (category, text). Categories: log, warning, error, and the stand-ins' own.</summary>
        public static event Action<string, string> Logged;

        public static int FrameCount { get; private set; }
        public static float Time { get; private set; }
        public static bool QuitRequested { get; internal set; }
        public static string LoadedLevelName { get; private set; }

        /// <summary>The errors and exceptions logged since the last Reset.</summary>
        public static IList<string> Errors
        {
            get { return sErrors; }
        }

        internal static List<GameObject> SceneObjects
        {
            get { return sObjects; }
        }

        /// <summary>Empties the scene and restarts time; levels stay registered.</summary>
        public static void Reset()
        {
            foreach (GameObject tGo in sObjects.ToArray()) tGo.mDestroyed = true;
            sObjects.Clear();
            sBehaviours.Clear();
            sCoroutines.Clear();
            sPreUpdateTickers.Clear();
            sPostUpdateTickers.Clear();
            sDestroyQueue.Clear();
            sErrors.Clear();
            sPendingLevel = null;
            FrameCount = 0;
            Time = 0f;
            QuitRequested = false;
            LoadedLevelName = string.Empty;
            Random.Reset(0);
        }

        #region Logging
        public static void Log(string pCategory, string pMessage)
        {
            if (pCategory == "error") sErrors.Add(pMessage);
            Action<string, string> tHandler = Logged;
            if (tHandler != null) tHandler(pCategory, pMessage);
        }
        #endregion

        #region Levels
        /// <summary>Levels get their build index in the order they are registered.</summary>
        public static void RegisterLevel(string pName, Action pBuilder)
        {
            sLevels.RemoveAll(delegate(KeyValuePair<string, Action> pLevel) { return pLevel.Key == pName; });
            sLevels.Add(new KeyValuePair<string, Action>(pName, pBuilder));
        }

        internal static void RequestLevel(string pName)
        {
            sPendingLevel = pName;
        }

        internal static void RequestLevel(int pIndex)
        {
            if (pIndex < 0 || pIndex >= sLevels.Count)
            {
                Debug.LogError("Level " + pIndex + " couldn't be loaded because it is not in the build settings");
                return;
            }
            sPendingLevel = sLevels[pIndex].Key;
        }

        /// <summary>
        /// Destroys the roots that are not kept by DontDestroyOnLoad, then builds the level.
        /// </summary>
        public static void LoadLevelNow(string pName)
        {
            int tIndex = sLevels.FindIndex(delegate(KeyValuePair<string, Action> pLevel) { return pLevel.Key == pName; });
            if (tIndex < 0)
            {
                Debug.LogError("Level '" + pName + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject tGo in sObjects.ToArray())
            {
                if (tGo.mDestroyed || tGo.mTransform.mParent != null || tGo.mKeptOnLoad) continue;
                DestroyNow(tGo);
            }
            LoadedLevelName = pName;
            sLevels[tIndex].Value();
        }
        #endregion

        #region Objects
        internal static void RegisterObject(GameObject pGo)
        {
            sObjects.Add(pGo);
        }

        internal static void UnregisterObject(GameObject pGo)
        {
            sObjects.RemoveAll(delegate(GameObject pItem) { return ReferenceEquals(pItem, pGo); });
        }

        public enum TickPhase
        {
            BeforeUpdate,
            AfterUpdate,
        }

        /// <summary>Built-in components (animation, audio, physics, navigation) tick once a frame.</summary>
        internal static void AddTicker(Component pComponent, TickPhase pPhase)
        {
            List<Component> tList = pPhase == TickPhase.BeforeUpdate ? sPreUpdateTickers : sPostUpdateTickers;
            if (!tList.Contains(pComponent)) tList.Add(pComponent);
        }

        /// <summary>Awake and OnEnable of a component whose object is active.</summary>
        internal static void Awaken(Component pComponent)
        {
            MonoBehaviour tBehaviour = pComponent as MonoBehaviour;
            if (tBehaviour == null)
            {
                if (pComponent.mEngineAwoken) return;
                pComponent.mEngineAwoken = true;
                SafeCall(pComponent.OnEngineAwake);
                return;
            }
            if (tBehaviour.mAwoken) return;
            tBehaviour.mAwoken = true;
            sBehaviours.Add(tBehaviour);
            InvokeMessage(tBehaviour, "Awake", null);
            if (!tBehaviour.mDestroyed && tBehaviour.m_Enabled && tBehaviour.gameObject.activeInHierarchy)
            {
                tBehaviour.mOnEnableCalled = true;
                InvokeMessage(tBehaviour, "OnEnable", null);
            }
        }

        internal static void ActivateHierarchy(GameObject pGo)
        {
            if (!pGo.mActiveSelf || pGo.mDestroyed) return;
            foreach (Component tComponent in pGo.mComponents.ToArray())
            {
                if (tComponent.mDestroyed || !pGo.activeInHierarchy) continue;
                MonoBehaviour tBehaviour = tComponent as MonoBehaviour;
                if (tBehaviour == null)
                {
                    if (!tComponent.mEngineAwoken) Awaken(tComponent);
                    else SafeCall(tComponent.OnEngineEnabledChanged);
                }
                else if (!tBehaviour.mAwoken)
                {
                    Awaken(tBehaviour);
                }
                else if (tBehaviour.m_Enabled && !tBehaviour.mOnEnableCalled)
                {
                    tBehaviour.mOnEnableCalled = true;
                    InvokeMessage(tBehaviour, "OnEnable", null);
                }
            }
            foreach (Transform tChild in pGo.mTransform.mChildren.ToArray())
            {
                ActivateHierarchy(tChild.mGameObject);
            }
        }

        internal static void DeactivateHierarchy(GameObject pGo)
        {
            foreach (Transform tChild in pGo.mTransform.mChildren.ToArray())
            {
                if (tChild.mGameObject.mActiveSelf) DeactivateHierarchy(tChild.mGameObject);
            }
            foreach (Component tComponent in pGo.mComponents.ToArray())
            {
                MonoBehaviour tBehaviour = tComponent as MonoBehaviour;
                if (tBehaviour == null)
                {
                    SafeCall(tComponent.OnEngineEnabledChanged);
                    continue;
                }
                if (tBehaviour.mOnEnableCalled)
                {
                    tBehaviour.mOnEnableCalled = false;
                    InvokeMessage(tBehaviour, "OnDisable", null);
                }
                StopCoroutines(tBehaviour);
            }
        }

        internal static void OnBehaviourEnabledChanged(Behaviour pBehaviour)
        {
            MonoBehaviour tBehaviour = pBehaviour as MonoBehaviour;
            if (tBehaviour == null)
            {
                SafeCall(pBehaviour.OnEngineEnabledChanged);
                return;
            }
            if (!tBehaviour.mAwoken || tBehaviour.mGameObject == null || !tBehaviour.mGameObject.activeInHierarchy) return;
            if (tBehaviour.m_Enabled && !tBehaviour.mOnEnableCalled)
            {
                tBehaviour.mOnEnableCalled = true;
                InvokeMessage(tBehaviour, "OnEnable", null);
            }
            else if (!tBehaviour.m_Enabled && tBehaviour.mOnEnableCalled)
            {
                tBehaviour.mOnEnableCalled = false;
                InvokeMessage(tBehaviour, "OnDisable", null);
            }
        }

        internal static void ScheduleDestroy(Object pObject, float pDelay)
        {
            if (pObject.mDestroyScheduled && pDelay <= 0f)
            {
                // an earlier request with a delay is brought forward
                sDestroyQueue.RemoveAll(delegate(KeyValuePair<Object, float> pItem) { return ReferenceEquals(pItem.Key, pObject); });
            }
            pObject.mDestroyScheduled = true;
            sDestroyQueue.Add(new KeyValuePair<Object, float>(pObject, Time + pDelay));
        }

        internal static void DestroyNow(Object pObject)
        {
            if (pObject == null || pObject.mDestroyed) return;
            GameObject tGo = pObject as GameObject;
            if (tGo != null)
            {
                if (tGo.activeInHierarchy) DeactivateHierarchy(tGo);
                Transform tParent = tGo.mTransform.mParent;
                if (tParent != null) tParent.mChildren.RemoveAll(delegate(Transform pItem) { return ReferenceEquals(pItem, tGo.mTransform); });
                DestroyGameObject(tGo);
                return;
            }
            Component tComponent = pObject as Component;
            if (tComponent is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            if (tComponent != null)
            {
                DestroyComponent(tComponent);
                return;
            }
            pObject.OnObjectDestroyed();
        }

        private static void DestroyGameObject(GameObject pGo)
        {
            foreach (Transform tChild in pGo.mTransform.mChildren.ToArray())
            {
                DestroyGameObject(tChild.mGameObject);
            }
            foreach (Component tComponent in pGo.mComponents.ToArray())
            {
                if (tComponent is Transform) continue;
                DestroyComponent(tComponent);
            }
            pGo.mTransform.OnObjectDestroyed();
            pGo.OnObjectDestroyed();
        }

        private static void DestroyComponent(Component pComponent)
        {
            MonoBehaviour tBehaviour = pComponent as MonoBehaviour;
            if (tBehaviour != null)
            {
                if (tBehaviour.mOnEnableCalled)
                {
                    tBehaviour.mOnEnableCalled = false;
                    InvokeMessage(tBehaviour, "OnDisable", null);
                }
                StopCoroutines(tBehaviour);
                if (tBehaviour.mAwoken) InvokeMessage(tBehaviour, "OnDestroy", null);
                sBehaviours.RemoveAll(delegate(MonoBehaviour pItem) { return ReferenceEquals(pItem, tBehaviour); });
            }
            else
            {
                SafeCall(pComponent.OnEngineDestroy);
            }
            Predicate<Component> tIsIt = delegate(Component pItem) { return ReferenceEquals(pItem, pComponent); };
            sPreUpdateTickers.RemoveAll(tIsIt);
            sPostUpdateTickers.RemoveAll(tIsIt);
            pComponent.OnObjectDestroyed();
        }
        #endregion

        #region Frame loop
        /// <summary>Runs one frame.</summary>
        public static void Frame()
        {
            FrameCount++;
            Time += FrameTime;

            if (sPendingLevel != null)
            {
                string tLevel = sPendingLevel;
                sPendingLevel = null;
                LoadLevelNow(tLevel);
            }

            foreach (MonoBehaviour tBehaviour in sBehaviours.ToArray())
            {
                if (tBehaviour.mStarted || !tBehaviour.isActiveAndEnabled) continue;
                tBehaviour.mStarted = true;
                InvokeMessage(tBehaviour, "Start", null);
            }

            Tick(sPreUpdateTickers);

            // Unity also calls FixedUpdate on its fixed physics steps. This loop never sends
            // FixedUpdate to any behaviour.
            foreach (MonoBehaviour tBehaviour in sBehaviours.ToArray())
            {
                if (!tBehaviour.mStarted || !tBehaviour.isActiveAndEnabled) continue;
                InvokeMessage(tBehaviour, "Update", null);
            }

            StepCoroutines(false);

            Tick(sPostUpdateTickers);

            foreach (MonoBehaviour tBehaviour in sBehaviours.ToArray())
            {
                if (!tBehaviour.mStarted || !tBehaviour.isActiveAndEnabled) continue;
                InvokeMessage(tBehaviour, "LateUpdate", null);
            }

            foreach (MonoBehaviour tBehaviour in sBehaviours.ToArray())
            {
                if (!tBehaviour.isActiveAndEnabled) continue;
                // OnGUI is called once a frame here, while Unity calls it once for each GUI event,
                // usually more than once a frame.
                InvokeMessage(tBehaviour, "OnGUI", null);
            }

            StepCoroutines(true);

            RunDestroys();
        }

        private static void Tick(List<Component> pTickers)
        {
            foreach (Component tComponent in pTickers.ToArray())
            {
                if (tComponent.mDestroyed || tComponent.mGameObject == null || !tComponent.mGameObject.activeInHierarchy) continue;
                SafeCall(tComponent.OnEngineTick);
            }
        }

        private static void RunDestroys()
        {
            List<KeyValuePair<Object, float>> tDue = sDestroyQueue.FindAll(delegate(KeyValuePair<Object, float> pItem) { return pItem.Value <= Time + 1e-4f; });
            sDestroyQueue.RemoveAll(delegate(KeyValuePair<Object, float> pItem) { return pItem.Value <= Time + 1e-4f; });
            foreach (KeyValuePair<Object, float> tItem in tDue)
            {
                DestroyNow(tItem.Key);
            }
        }

        internal static void Quit()
        {
            if (QuitRequested) return;
            SendToActiveBehaviours("OnApplicationQuit", null);
            PlayerPrefs.Save();
            QuitRequested = true;
        }

        /// <summary>The phone sends the game to the background (true) or brings it back (false).</summary>
        public static void Pause(bool pPause)
        {
            SendToActiveBehaviours("OnApplicationPause", pPause);
        }

        private static void SendToActiveBehaviours(string pName, object pValue)
        {
            foreach (MonoBehaviour tBehaviour in sBehaviours.ToArray())
            {
                if (tBehaviour.isActiveAndEnabled) InvokeMessage(tBehaviour, pName, pValue);
            }
        }
        #endregion

        #region Coroutines
        internal static void StartCoroutine(Coroutine pCoroutine)
        {
            pCoroutine.mOwner.mCoroutines.Add(pCoroutine);
            sCoroutines.Add(pCoroutine);
            Advance(pCoroutine);
        }

        private static void StopCoroutines(MonoBehaviour pBehaviour)
        {
            foreach (Coroutine tCoroutine in pBehaviour.mCoroutines.ToArray()) tCoroutine.Stop();
        }

        /// <summary>Runs the routine to its next yield and records what it waits for.</summary>
        private static void Advance(Coroutine pCoroutine)
        {
            bool tHasNext;
            try
            {
                tHasNext = pCoroutine.mRoutine.MoveNext();
            }
            catch (Exception tException)
            {
                Debug.LogException(tException);
                tHasNext = false;
            }
            if (!tHasNext || pCoroutine.mDone)
            {
                pCoroutine.Stop();
                sCoroutines.Remove(pCoroutine);
                return;
            }

            object tYielded = pCoroutine.mRoutine.Current;
            pCoroutine.mWaitStamp = ++sStamp;
            pCoroutine.mWaitFor = tYielded;
            if (tYielded is WaitForSeconds)
            {
                // The wait is measured on Engine.Time, which timeScale does not slow, unlike
                // Unity, where WaitForSeconds counts scaled time. For example,
                // WaitForSeconds(0.1f) yielded at Time 1.0 becomes ready at the Update step of the
                // frame where Time reaches about 1.1, within the 1e-4 slack of IsReady.
                pCoroutine.mWaitUntil = Time + ((WaitForSeconds)tYielded).mSeconds;
            }
        }

        private static bool IsReady(Coroutine pCoroutine, bool pEndOfFrame, int pPhaseStamp)
        {
            object tWait = pCoroutine.mWaitFor;
            if (tWait is WaitForEndOfFrame) return pEndOfFrame && pCoroutine.mWaitStamp < pPhaseStamp;
            if (pEndOfFrame) return false;
            if (pCoroutine.mWaitStamp >= pPhaseStamp) return false;
            if (tWait == null) return true;
            if (tWait is WaitForSeconds) return Time >= pCoroutine.mWaitUntil - 1e-4f;
            if (tWait is Coroutine) return ((Coroutine)tWait).mDone;
            // Any other yielded value resumes at the next frame's Update step. In Unity, some of
            // them wait for other points, such as WaitForFixedUpdate, which waits for the next
            // physics step.
            return true;
        }

        private static void StepCoroutines(bool pEndOfFrame)
        {
            int tPhaseStamp = ++sStamp;
            foreach (Coroutine tCoroutine in sCoroutines.ToArray())
            {
                if (tCoroutine.mDone)
                {
                    sCoroutines.Remove(tCoroutine);
                    continue;
                }
                if (!IsReady(tCoroutine, pEndOfFrame, tPhaseStamp)) continue;
                Advance(tCoroutine);
            }
        }
        #endregion

        #region Reflection
        private static MethodInfo FindMethod(Type pType, string pName)
        {
            string tKey = pType.FullName + "::" + pName;
            MethodInfo tMethod;
            if (sMethodCache.TryGetValue(tKey, out tMethod)) return tMethod;
            for (Type tType = pType; tType != null && tType != typeof(MonoBehaviour); tType = tType.BaseType)
            {
                foreach (MethodInfo tCandidate in tType.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (tCandidate.Name == pName && tCandidate.GetParameters().Length <= 1 && !tCandidate.IsGenericMethod)
                    {
                        tMethod = tCandidate;
                        break;
                    }
                }
                if (tMethod != null) break;
            }
            sMethodCache[tKey] = tMethod;
            return tMethod;
        }

        /// <summary>
        /// Calls a message method if the behaviour has one; a method returning IEnumerator runs as a
        /// coroutine. Returns whether the method exists.
        /// </summary>
        internal static bool InvokeMessage(MonoBehaviour pBehaviour, string pName, object pValue)
        {
            MethodInfo tMethod = FindMethod(pBehaviour.GetType(), pName);
            if (tMethod == null) return false;
            object tResult = Call(pBehaviour, tMethod, pValue);
            IEnumerator tRoutine = tResult as IEnumerator;
            if (tRoutine != null && !pBehaviour.mDestroyed && pBehaviour.gameObject.activeInHierarchy)
            {
                pBehaviour.StartCoroutine(tRoutine);
            }
            return true;
        }

        private static object Call(MonoBehaviour pBehaviour, MethodInfo pMethod, object pValue)
        {
            ParameterInfo[] tParameters = pMethod.GetParameters();
            object[] tArguments = null;
            if (tParameters.Length == 1)
            {
                object tValue = pValue;
                Type tParamType = tParameters[0].ParameterType;
                if (tValue == null && tParamType.IsValueType) tValue = Activator.CreateInstance(tParamType);
                tArguments = new object[] { tValue };
            }
            try
            {
                return pMethod.Invoke(pBehaviour, tArguments);
            }
            catch (TargetInvocationException tException)
            {
                Debug.LogException(tException.InnerException ?? tException);
            }
            catch (ArgumentException tException)
            {
                Debug.LogException(tException);
            }
            return null;
        }

        private static void SafeCall(Action pAction)
        {
            try
            {
                pAction();
            }
            catch (Exception tException)
            {
                Debug.LogException(tException);
            }
        }
        #endregion
    }

    /// <summary>Stand-in for UnityEngine.Time: the fixed-step clock of the Engine.</summary>
    public static class Time
    {
        /// <summary>
        /// Time here grows by the fixed FrameTime each frame whatever timeScale is. In Unity,
        /// Time.time follows the scaled frame times and stands still while timeScale is 0.
        /// </summary>
        public static float time { get { return Engine.Time; } }
        public static float deltaTime { get { return Engine.FrameTime * timeScale; } }
        public static int frameCount { get { return Engine.FrameCount; } }
        public static float timeScale = 1f;
    }
}
