/*
 * Runs the final-day ending. When a computer is closed on a day the timeline config marks as
 * final, gameplay input is locked, the player's control and camera are disabled, and a coroutine
 * takes over. It spawns a separate camera, moves it along a scene path or a short fallback route,
 * and fades in a black overlay with an end title and a prompt. It then waits for a fresh interact
 * press and switches to the MainMenu scene. Initialize must run first so that every
 * ComputerInteractable in the scene receives this service.
 */
using System.Collections;
using _Project.Develop.Runtime.Gameplay.Configs;
using _Project.Develop.Runtime.Gameplay.Infrastructure;
using _Project.Develop.Runtime.Gameplay.Interactions;
using _Project.Develop.Runtime.Gameplay.Interactions.InteractableObject.Computer;
using _Project.Develop.Runtime.Gameplay.InputSystem;
using _Project.Develop.Runtime.UI.Gameplay;
using _Project.Develop.Runtime.Utilities.ConfigsManagement;
using _Project.Develop.Runtime.Utilities.CoroutinesManagement;
using _Project.Develop.Runtime.Utilities.SceneManagement;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace _Project.Develop.Runtime.Gameplay.Lifecycle
{
    public class FinalDayEndingService
    {
        private const float FallbackMoveDuration = 4f;
        /// <summary>
        /// Seconds for the black overlay to fade in; the two labels use their own shorter times.
        /// </summary>
        private const float FadeDuration = 2f;

        private readonly ICoroutinesPerformer _coroutinesPerformer;
        private readonly SceneSwitcherService _sceneSwitcherService;
        private readonly ConfigsProviderService _configsProviderService;
        private readonly GameplayInteractionState _interactionState;
        private readonly IInputService _inputService;
        private readonly GameplayUIRoot _uiRoot;
        private readonly GameplayInputArgs _args;

        private bool _isInitialized;
        /// <summary>
        /// Set once the ending starts and never cleared here, so each instance runs the ending at
        /// most once.
        /// </summary>
        private bool _isEnding;

        public FinalDayEndingService(
            ICoroutinesPerformer coroutinesPerformer,
            SceneSwitcherService sceneSwitcherService,
            ConfigsProviderService configsProviderService,
            GameplayInteractionState interactionState,
            IInputService inputService,
            GameplayUIRoot uiRoot,
            GameplayInputArgs args)
        {
            _coroutinesPerformer = coroutinesPerformer;
            _sceneSwitcherService = sceneSwitcherService;
            _configsProviderService = configsProviderService;
            _interactionState = interactionState;
            _inputService = inputService;
            _uiRoot = uiRoot;
            _args = args;
        }

        public bool IsEnding => _isEnding;

        public void Initialize()
        {
            if (_isInitialized)
            {
                return;
            }

            _isInitialized = true;

            // Inactive objects are included, so computers that are disabled at this moment are set
            // up too.
            ComputerInteractable[] computers = Object.FindObjectsByType<ComputerInteractable>(FindObjectsInactive.Include, FindObjectsSortMode.None);
            foreach (ComputerInteractable computer in computers)
            {
                computer.Initialize(this, _interactionState, _inputService);
            }
        }

        public bool TryStartAfterComputerClosed(IInteractor interactor, Transform startPoint)
        {
            // Returns false with no side effects when an ending is already running or the day is
            // not final, so the caller can tell whether the ending took over.
            if (_isEnding || !IsFinalDay())
            {
                return false;
            }

            _isEnding = true;
            // Input is locked and the interactor disabled before the coroutine starts, so the
            // player cannot act during the ending.
            _interactionState.LockGameplayInput();

            if (interactor != null)
            {
                interactor.DisableControl();
                interactor.DisableCamera();
            }

            // Hides and locks the pointer; the only input read from here on is the interact
            // action.
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
            // The interactor's camera, when there is one, serves as the settings template and
            // fallback start pose for the ending camera.
            _coroutinesPerformer.StartPerform(ProcessEnding(startPoint, interactor != null ? interactor.Camera : null));
            return true;
        }

        private bool IsFinalDay()
        {
            TimelineConfig timelineConfig = _configsProviderService.GetConfig<TimelineConfig>();
            // Looks up the timeline entry for the day number this scene was loaded with.
            return timelineConfig.GetDay(_args.DayNumber).IsFinalDay;
        }

        private IEnumerator ProcessEnding(Transform startPoint, Camera fallbackCamera)
        {
            // The overlay and both labels start fully transparent, so each can fade in on its own.
            Camera endingCamera = CreateEndingCamera(startPoint, fallbackCamera);
            CanvasGroup overlay = CreateOverlay(out TMP_Text endText, out TMP_Text promptText);
            endText.alpha = 0f;
            promptText.alpha = 0f;
            overlay.alpha = 0f;

            // Each step waits for the previous one: camera move, overlay fade over 2 s, title fade
            // over 1 s, then prompt fade over 0.75 s.
            yield return MoveCamera(endingCamera.transform, startPoint);
            yield return FadeOverlay(overlay, 1f, FadeDuration);
            yield return FadeText(endText, 1f, 1f);
            yield return FadeText(promptText, 1f, 0.75f);

            // First waits for interact to be released, so a press still held from closing the
            // computer cannot skip straight to the menu; only then does it wait for a new press.
            while (_inputService.IsInteractPressed)
            {
                yield return null;
            }

            while (!_inputService.IsInteractPressed)
            {
                yield return null;
            }

            yield return _sceneSwitcherService.ProcessSwitchTo("MainMenu");
        }

        private static Camera CreateEndingCamera(Transform startPoint, Camera fallbackCamera)
        {
            GameObject cameraObject = new GameObject("FinalDayEndingCamera");
            Camera endingCamera = cameraObject.AddComponent<Camera>();

            // CopyFrom takes over the player camera's settings, and the depth 10 higher draws the
            // new camera over it.
            if (fallbackCamera != null)
            {
                endingCamera.CopyFrom(fallbackCamera);
                endingCamera.depth = fallbackCamera.depth + 10f;
            }

            // Start pose is the given start point, otherwise the player camera; with neither, the
            // new object keeps its default origin pose.
            Transform sourceTransform = startPoint != null ? startPoint : fallbackCamera != null ? fallbackCamera.transform : null;
            if (sourceTransform != null)
            {
                endingCamera.transform.SetPositionAndRotation(sourceTransform.position, sourceTransform.rotation);
            }

            endingCamera.enabled = true;
            return endingCamera;
        }

        private static IEnumerator MoveCamera(Transform cameraTransform, Transform startPoint)
        {
            // Any FinalDayCameraPath in the scene is used, even an inactive one; a path with no
            // points array or an empty one falls back to the simple move below.
            FinalDayCameraPath path = Object.FindAnyObjectByType<FinalDayCameraPath>(FindObjectsInactive.Include);
            if (path != null && path.Points != null && path.Points.Length > 0)
            {
                yield return MoveByPath(cameraTransform, path);
                yield break;
            }

            Vector3 currentPosition = cameraTransform.position;
            Quaternion currentRotation = cameraTransform.rotation;
            // The fallback moves 2.5 units along the camera's forward and 0.75 up, then faces back
            // toward the start point. For example, a camera at (0, 1, 0) facing +Z ends at (0,
            // 1.75, 2.5).
            Vector3 targetPosition = currentPosition + cameraTransform.forward * 2.5f + Vector3.up * 0.75f;
            Quaternion targetRotation = startPoint != null
                ? Quaternion.LookRotation((startPoint.position - targetPosition).normalized, Vector3.up)
                : currentRotation;

            yield return MoveTransform(
                cameraTransform,
                currentPosition,
                currentRotation,
                targetPosition,
                targetRotation,
                FallbackMoveDuration,
                AnimationCurve.EaseInOut(0, 0, 1, 1));
        }

        private static IEnumerator MoveByPath(Transform cameraTransform, FinalDayCameraPath path)
        {
            Transform previousPoint = null;
            // Null points are skipped both when counting and when moving, so the total time is
            // shared only among real points. For example, 4 s over three non-null points gives
            // about 1.33 s per segment.
            int validPointsCount = 0;

            foreach (Transform point in path.Points)
            {
                if (point != null)
                {
                    validPointsCount++;
                }
            }

            if (validPointsCount == 0)
            {
                yield break;
            }

            float segmentDuration = path.MoveDuration / validPointsCount;
            foreach (Transform point in path.Points)
            {
                if (point == null)
                {
                    continue;
                }

                // The first segment starts from the camera's current pose, and each later one
                // starts from the previous point, which is exactly where the last segment left the
                // camera.
                Vector3 startPosition = previousPoint == null ? cameraTransform.position : previousPoint.position;
                Quaternion startRotation = previousPoint == null ? cameraTransform.rotation : previousPoint.rotation;

                yield return MoveTransform(
                    cameraTransform,
                    startPosition,
                    startRotation,
                    point.position,
                    point.rotation,
                    segmentDuration,
                    path.MoveCurve);

                previousPoint = point;
            }
        }

        private static IEnumerator MoveTransform(
            Transform target,
            Vector3 startPosition,
            Quaternion startRotation,
            Vector3 endPosition,
            Quaternion endRotation,
            float duration,
            AnimationCurve curve)
        {
            // With a duration of zero or less the loop is skipped and the target jumps straight to
            // the end pose.
            float elapsed = 0f;
            while (elapsed < duration)
            {
                elapsed += Time.deltaTime;
                float normalizedTime = Mathf.Clamp01(elapsed / duration);
                float curveValue = curve.Evaluate(normalizedTime);

                // The unclamped variants let curve values outside 0..1 overshoot the endpoints
                // instead of being cut off.
                target.SetPositionAndRotation(
                    Vector3.LerpUnclamped(startPosition, endPosition, curveValue),
                    Quaternion.SlerpUnclamped(startRotation, endRotation, curveValue));

                yield return null;
            }

            // Puts the target exactly on the end pose, whatever the curve returns at time 1.
            target.SetPositionAndRotation(endPosition, endRotation);
        }

        private CanvasGroup CreateOverlay(out TMP_Text endText, out TMP_Text promptText)
        {
            // Attaches to the layer above popups when the UI root has one, otherwise to the root
            // itself.
            Transform layer = _uiRoot.VFXOverPopupsLayer != null ? _uiRoot.VFXOverPopupsLayer : _uiRoot.transform;
            GameObject overlayObject = new GameObject(
                "FinalDayEndingOverlay",
                typeof(RectTransform),
                typeof(CanvasGroup),
                typeof(Image));

            overlayObject.transform.SetParent(layer, false);
            RectTransform overlayRect = overlayObject.GetComponent<RectTransform>();
            // Anchors at 0 and 1 with zero offsets stretch the overlay over the whole parent.
            overlayRect.anchorMin = Vector2.zero;
            overlayRect.anchorMax = Vector2.one;
            overlayRect.offsetMin = Vector2.zero;
            overlayRect.offsetMax = Vector2.zero;

            Image overlayImage = overlayObject.GetComponent<Image>();
            overlayImage.color = Color.black;
            overlayImage.raycastTarget = true;

            CanvasGroup overlay = overlayObject.GetComponent<CanvasGroup>();
            // The overlay blocks raycasts, so UI underneath cannot be clicked during the ending.
            overlay.blocksRaycasts = true;
            overlay.interactable = true;

            // The title sits 18 units above the centre and the prompt 56 units below it.
            endText = CreateText(overlayObject.transform, "EndText", "КОНЕЦ", 72f, new Vector2(0f, 18f));
            promptText = CreateText(overlayObject.transform, "PromptText", "Нажмите E", 24f, new Vector2(0f, -56f));

            return overlay;
        }

        private static TMP_Text CreateText(Transform parent, string name, string text, float fontSize, Vector2 anchoredPosition)
        {
            GameObject textObject = new GameObject(name, typeof(RectTransform), typeof(TextMeshProUGUI));
            textObject.transform.SetParent(parent, false);

            RectTransform textRect = textObject.GetComponent<RectTransform>();
            textRect.anchorMin = new Vector2(0.5f, 0.5f);
            textRect.anchorMax = new Vector2(0.5f, 0.5f);
            textRect.anchoredPosition = anchoredPosition;
            // Each label gets a fixed 600 by 100 box anchored at the parent's centre and shifted
            // by anchoredPosition.
            textRect.sizeDelta = new Vector2(600f, 100f);

            TMP_Text tmpText = textObject.GetComponent<TMP_Text>();
            tmpText.text = text;
            tmpText.fontSize = fontSize;
            tmpText.color = Color.white;
            tmpText.alignment = TextAlignmentOptions.Center;
            // Labels never catch pointer events, so only the overlay image takes them.
            tmpText.raycastTarget = false;
            return tmpText;
        }

        private static IEnumerator FadeOverlay(CanvasGroup overlay, float targetAlpha, float duration)
        {
            float startAlpha = overlay.alpha;
            float elapsed = 0f;

            while (elapsed < duration)
            {
                elapsed += Time.deltaTime;
                // Fades from the alpha the overlay had when the call began and always takes the
                // full duration, even if it is already partly visible; the assignment after the
                // loop makes the final value exact.
                overlay.alpha = Mathf.Lerp(startAlpha, targetAlpha, Mathf.Clamp01(elapsed / duration));
                yield return null;
            }

            overlay.alpha = targetAlpha;
        }

        private static IEnumerator FadeText(TMP_Text text, float targetAlpha, float duration)
        {
            // Works like the overlay fade but on the text's own alpha, so the overlay and the
            // labels can fade at different times.
            float startAlpha = text.alpha;
            float elapsed = 0f;

            while (elapsed < duration)
            {
                elapsed += Time.deltaTime;
                text.alpha = Mathf.Lerp(startAlpha, targetAlpha, Mathf.Clamp01(elapsed / duration));
                yield return null;
            }

            text.alpha = targetAlpha;
        }
    }
}
