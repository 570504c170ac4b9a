/*
 * Tests for single UI, tutorial, timing, effect and level-file components, each built into a scene
 * from code and then checked from outside. Play registers a builder under the scene name "Test"
 * and loads it, so loading "Test" again runs the builder again. Make and the two Add overloads
 * create GameObjects in a given active state or attach a component next to another one. Run, Click
 * and Shown come from the Game base class and drive the engine host. The tutorial tests share the
 * manager and buttons fields, which PlayTutorial fills.
 */
using System;
using System.IO;
using DestroyIt;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

public class ComponentTests : Game
{
    /// <summary>
    /// Set by PlayTutorial so a test can check afterwards whether the manager component is still
    /// alive.
    /// </summary>
    TutorialManager manager;
    /// <summary>
    /// Lets a test report a step directly, without clicking its button, to check how out-of-order
    /// reports are handled.
    /// </summary>
    TutorialCompleteTests buttons;

    /// <summary>
    /// The builder runs inside the load, so GameObjects it makes are in the loaded scene and a
    /// later Load("Test") rebuilds them from scratch.
    /// </summary>
    void Play(Action build)
    {
        EngineHost.RegisterScene("Test", build);
        Load("Test");
    }

    static GameObject Make(string name, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Passing active as false lets a component start on a hidden object, so the test decides when
    /// its OnEnable runs.
    /// </summary>
    static T Add<T>(string name, bool active = true) where T : Component
    {
        return Make(name, active).AddComponent<T>();
    }

    /// <summary>
    /// Puts the new component on the same GameObject as beside, which components that read a
    /// sibling such as a Slider or Image rely on.
    /// </summary>
    static T Add<T>(Component beside) where T : Component
    {
        return beside.gameObject.AddComponent<T>();
    }

    [Fact]
    public void SoundAndQualitySettingsAreSavedAndApplied()
    {
        // These prefs are set before the scene loads, so the asserts below show that each
        // component reads its saved value at startup.
        PlayerPrefs.SetFloat("BackgroundMusicVolume", -20);
        PlayerPrefs.SetFloat("EffectsVolume", -10);
        PlayerPrefs.SetInt("QualityLevel", 2);
        AudioMixer mixer = new AudioMixer();
        Slider slider = null;
        Dropdown quality = null;
        Text label = null;
        Play(() =>
        {
            slider = Add<Slider>("Music");
            BackgroundMusicVolume music = Add<BackgroundMusicVolume>(slider);
            music.Slide = slider;
            music.Mixer = mixer;
            // The listener is attached here so that setting the slider's value later calls
            // SetValue, which saves and applies the volume.
            slider.onValueChanged.AddListener(v => music.SetValue());
            Add<EffectsVolume>("Effects").Mixer = mixer;
            quality = Add<Dropdown>("Quality");
            QualitySettingsDropDown level = Add<QualitySettingsDropDown>(quality);
            quality.onValueChanged.AddListener(v => level.SetValue());
            // The label starts hidden and is shown only after the slider moves to -5, so the text
            // checked below reflects the value at activation.
            label = Add<Text>("Label", false);
            SliderValueText text = Add<SliderValueText>(label);
            text.SliderValue = slider;
            text.Postfix = " dB";
            TogleHandler objects = Add<TogleHandler>(Add<Toggle>("Toggle"));
            Add<ButtonClickSound>(objects);
            objects.OnOn = Make("On", false);
            objects.OnOff = Make("Off", false);
            FrameRate rate = Add<FrameRate>("Rate");
            // Two is the vSyncCount that the assert below expects EverySecondVBlank to set.
            rate.vSync = vSyncCountType.EverySecondVBlank;
            rate.TargetFrameRate = 30;
        });
        Assert.Equal(-20, slider.value);
        Assert.True(mixer.GetFloat("EffectsVolume", out float effects) && effects == -10);
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        // Toggle "On" shown at startup means TogleHandler shows OnOn for a toggle that begins
        // switched on.
        Assert.True(QualitySettings.vSyncCount == 2 && Application.targetFrameRate == 30 && Shown("On"));
        slider.value = -5;
        quality.value = 1;
        label.gameObject.SetActive(true);
        // One click is expected both to play the ButtonClickSound's AudioSource and to swap the
        // shown object from On to Off.
        Click("Toggle");
        Assert.True(mixer.GetFloat("MusicVolume", out float music) && music == -5);
        Assert.True(PlayerPrefs.GetInt("QualityLevel") == 1 && QualitySettings.GetQualityLevel() == 1);
        Assert.Equal("-5 dB", label.text);
        Assert.True(GameObject.Find("Toggle").GetComponent<AudioSource>().isPlaying && Shown("Off") && !Shown("On"));
    }

    [Fact]
    public void ColourSchemeIsSavedAndTintsButtonsImagesAndTexts()
    {
        Color main = new Color(0.25f, 0.5f, 0.75f), second = new Color(0, 0.25f, 0.5f), ink = new Color(1, 0, 0);
        Button button = null;
        Image image = null;
        Text text = null;
        Play(() =>
        {
            Add<UI_ColorSelector>("Selector").SelectedColorBlock = new UI_ColorBlock { MainColor = main, SecondaryColor = second, TextColor = ink };
            button = Add<Button>("Button");
            Add<UI_ColorApply>(button);
            image = Add<Image>("Image");
            UI_ColorApply apply = Add<UI_ColorApply>(image);
            // Inverted secondary gives 1 minus each channel: (0, 0.25, 0.5) becomes (1, 0.75,
            // 0.5), as asserted below.
            apply.Type = ContentType.Secondary;
            apply.Inverted = true;
            text = Add<Text>("Text");
            Add<UI_ColorApply>(text);
        });
        Assert.Equal(main, button.colors.normalColor);
        Assert.Equal(second, button.colors.pressedColor);
        // The Inverted Secondary setting above makes this image colour the secondary colour with
        // each channel subtracted from 1.
        Assert.Equal(new Color(1, 0.75f, 0.5f), image.color);
        Assert.Equal(ink, text.color);
    }

    void PlayTutorial()
    {
        Play(() =>
        {
            manager = Add<TutorialManager>("Tutorial");
            manager.TutorialUIParent = Make("TutorialUI");
            manager.Tutorial = new TutorialHelp[4];
            buttons = Add<TutorialCompleteTests>("Controls");
            buttons.Manager = manager;
            UnityAction[] press = { buttons.DriveCarPressed, buttons.RacePressed, buttons.BrakePressed, buttons.ControlCarPressed };
            for (int i = 0; i < 4; i++)
            {
                Button control = Add<Button>("Control" + i);
                control.onClick.AddListener(press[i]);
                // Delay i + 1 gives the steps delays of 1, 2, 3 and 4 seconds.
                manager.Tutorial[i] = new TutorialHelp { HelpGO = Make("Help" + i), ControlGO = control.gameObject, GoOnCompletion = Make("Done" + i), Delay = i + 1 };
            }
        });
    }

    [Fact]
    public void TutorialShowsEachStepAfterItsDelayUntilItsButtonIsPressed()
    {
        PlayTutorial();
        for (int i = 0; i < 4; i++)
        {
            // Step i is checked at i + 0.6 s and again 0.6 s later, which brackets its delay of i
            // + 1 s. The steps pass only if each delay counts from the moment the previous step
            // was completed.
            Run(i + 0.6f);
            Assert.False(Shown("Help" + i) || Shown("Control" + i));
            Run(0.6f);
            Assert.True(Shown("Help" + i));
            Click("Control" + i);
            // Pressing the step's own control hides its help and shows its GoOnCompletion object
            // before the next delay starts.
            Assert.True(!Shown("Help" + i) && Shown("Done" + i));
        }
        // After the last step the manager hides the tutorial UI and destroys itself. Unity's
        // overloaded equality then reports the destroyed component as null.
        Assert.True(!Shown("TutorialUI") && manager == null);
    }

    [Fact]
    public void TutorialIgnoresAStepReportedOutOfOrder()
    {
        PlayTutorial();
        Run(1);
        Click("Control0");
        Run(2.5f);
        // Control0 is pressed a second time, and the brake step (index 2) is reported while step 1
        // is due. The assert expects both to be ignored, so step 1 stays up and step 2 never
        // appears.
        Click("Control0");
        buttons.BrakePressed();
        Run(3);
        Assert.True(Shown("Help1") && !Shown("Help2"));
    }

    [Fact]
    public void HelpersShowAndHideObjectsInTime()
    {
        GameObject check = null;
        Animator anim = null;
        Play(() =>
        {
            EnableAfterDelay delay = Add<EnableAfterDelay>("Delay");
            // Both the Objects and ToCheck arrays hold a null entry, so the helpers must skip
            // nulls rather than fail on them.
            delay.Objects = new[] { null, Make("Late", false) };
            delay.Delay = 1;
            Add<EnableOnEnable>("Show").ToEnable = new[] { Make("Shown", false) };
            Add<DisableOnEnable>("Hide").ToDisable = new[] { Make("Hidden") };
            EnableWhenAllEnable all = Add<EnableWhenAllEnable>("All");
            all.ToCheck = new[] { check = Make("Check", false), null };
            all.ToEnable = new[] { Make("Reward", false) };
            // With SelfDestructAfter set, the "All" object is expected to be gone once every
            // checked object is active.
            all.SelfDestructAfter = true;
            Add<FirstTimeSceneLoad>("First").OnLoad = Make("Tip", false);
            anim = Add<Animator>("Anim");
            Add<SetState>(anim).Anim = anim;
        });
        Assert.True(Shown("Shown") && Shown("Tip") && anim.GetBool("LookLeft"));
        Assert.False(Shown("Hidden") || Shown("Late") || Shown("Reward"));
        check.SetActive(true);
        Run(1);
        // One second meets EnableAfterDelay's Delay of 1. The reward appears because the only
        // non-null checked object was activated just before.
        Assert.True(Shown("Late") && Shown("Reward") && !Shown("All"));
        Run(3);
        // LookLeft is set when the scene loads and is expected to be cleared again within the 4
        // seconds run so far.
        Assert.False(anim.GetBool("LookLeft"));
        Load("Test");
        // Reloading rebuilds a fresh, inactive Tip. FirstTimeSceneLoad must not show it a second
        // time.
        Assert.False(Shown("Tip"));
    }

    [Fact]
    public void TimedHelpersActAfterTheirSecondsAndCallbacksAnswerTheCar()
    {
        Collider gate = null, car = null, rock = null;
        CollisionAndTriggerHandler handler = null;
        int calls = 0;
        Play(() =>
        {
            Add<DestroyAfter>("Doomed").seconds = 1;
            gate = Add<Collider>("Gate");
            gate.enabled = false;
            Add<Rigidbody>(gate).useGravity = false;
            // Four timers sit on one object, so after 1 s the collider and gravity turn on and the
            // whole object is hidden together.
            Add<EnableColliderAfter>(gate).seconds = 1;
            Add<EnableGravityAfter>(gate).seconds = 1;
            Add<DisableAfter>(gate).seconds = 1;
            handler = Add<CollisionAndTriggerHandler>("Handler");
            handler.isTriggerToBeCalled = handler.isCollisionToBeCalled = handler.isDestroyAfterCollision = true;
            handler.triggerCallBack.AddListener(() => calls++);
            handler.collisionCallBack.AddListener(() => calls++);
            car = Add<Collider>("Car");
            car.gameObject.tag = "PlayerCar";
            // Rock keeps the default tag, so triggers from it must not count. Only objects tagged
            // PlayerCar reach the callbacks.
            rock = Add<Collider>("Rock");
        });
        Assert.True(Shown("Doomed") && Shown("Gate") && !gate.enabled && !gate.GetComponent<Rigidbody>().useGravity);
        handler.SendMessage("OnTriggerEnter", car);
        Run(2);
        handler.SendMessage("OnTriggerEnter", car);
        Assert.True(gate.enabled && gate.GetComponent<Rigidbody>().useGravity && !Shown("Gate") && !Shown("Doomed"));
        Run(1.5f);
        handler.SendMessage("OnTriggerEnter", rock);
        // Of the triggers sent so far, exactly one callback is expected, and the rock's trigger
        // adds none.
        Assert.Equal(1, calls);
        handler.SendMessage("OnTriggerEnter", car);
        handler.SendMessage("OnCollisionEnter", new Collision { gameObject = car.gameObject });
        Assert.Equal(3, calls);
        // isDestroyAfterCollision removes only the handler component, so Unity reports it as null
        // while its GameObject "Handler" stays shown.
        Assert.True(handler == null && Shown("Handler"));
    }

    [Fact]
    public void EffectsFadeScaleRotateAndSetTheHitThreshold()
    {
        CanvasGroup pulse = null, flash = null;
        Transform swung = null;
        Play(() =>
        {
            pulse = Add<CanvasGroup>("Pulse");
            Add<FadeInOut>(pulse);
            flash = Add<CanvasGroup>("Flash");
            // The flash starts fully transparent. At 1.5 s it is expected at alpha 1, and by 4.25
            // s FadeInOutAdvanced with SelfDestructAfter has destroyed it.
            flash.alpha = 0;
            Add<HDK_UIFade>(flash);
            Add<FadeInOutAdvanced>(flash).SelfDestructAfter = true;
            Add<ScaleUpDown>("Scale");
            RotationToandFro swing = Add<RotationToandFro>("Swing");
            swing.Rotation = new Vector3(0, 90, 0);
            swing.AnimationTime = 2.5f;
            swung = swing.transform;
            Add<SkyboxRotation>("Sky").RotationSpeed = 10;
            Add<ImageAlphaHitThreshold>(Add<Image>("Hit")).MinimumThreshold = 0.2f;
        });
        // The skybox rotation is read after load so the check below measures only the change. At
        // 10 degrees per second over 1.5 s that change is 15, inside 14.5 to 16.
        float sky = RenderSettings.skybox.GetFloat("_Rotation");
        Assert.Equal(0.2f, GameObject.Find("Hit").GetComponent<Image>().alphaHitTestMinimumThreshold);
        Run(1.5f);
        Assert.InRange(pulse.alpha, 0.05f, 0.2f);
        Assert.Equal(1, flash.alpha);
        Assert.InRange(GameObject.Find("Scale").transform.localScale.x, 1.01f, 1.04f);
        Assert.InRange(swung.localEulerAngles.y, 75, 85);
        Assert.InRange(RenderSettings.skybox.GetFloat("_Rotation") - sky, 14.5f, 16);
        Run(2.75f);
        Assert.InRange(pulse.alpha, 0.6f, 0.9f);
        Assert.True(flash == null);
        // At 4.25 s the ping-pong of RotationToandFro is expected to have brought the Y angle back
        // near its start of 0.
        Assert.InRange(swung.localEulerAngles.y, 0, 10);
    }

    [Fact]
    public void StoragePathShowsThePersistentDataPath()
    {
        PersistanceStoragePath storage = null;
        Play(() => storage = Add<PersistanceStoragePath>("Storage"));
        Assert.Equal(Application.persistentDataPath, storage.PPath);
        Assert.Equal("GameController", Constants.GameControllerTag);
    }

    [Fact]
    public void LevelFilesAreSavedAndLoadedAsXml()
    {
        string path = LevelFile();
        Level level = new Level { StartPosition = new Vector3(1, 2, 3), DifficultyFactor = 4 };
        // The level is saved and then read back two ways: from the file path and from the file's
        // text. Both results are checked against the same values.
        new LevelContainer { Levels = new[] { level } }.Save(path);
        foreach (LevelContainer levels in new[] { LevelContainer.Load(path), LevelContainer.LoadFromText(File.ReadAllText(path)) })
        {
            Level loaded = Assert.Single(levels.Levels);
            Assert.Equal(level.StartPosition, loaded.StartPosition);
            Assert.Equal(4, loaded.DifficultyFactor);
        }
    }

    [Fact]
    public void LevelFilesWithADocumentTypeAreRefused()
    {
        // The document type declares an internal entity that DifficultyFactor uses. Both loaders
        // are expected to throw InvalidOperationException instead of reading it.
        string xml = "<!DOCTYPE LevelContainer [<!ENTITY n \"5\">]><LevelContainer><Levels><Level><DifficultyFactor>&n;</DifficultyFactor></Level></Levels></LevelContainer>";
        string path = LevelFile();
        File.WriteAllText(path, xml);
        Assert.Throws<InvalidOperationException>(() => LevelContainer.Load(path));
        Assert.Throws<InvalidOperationException>(() => LevelContainer.LoadFromText(xml));
    }

    static string LevelFile()
    {
        // CreateDirectory returns the directory whether or not it already exists, so the file path
        // is usable on a clean run.
        return Path.Combine(Directory.CreateDirectory(Application.persistentDataPath).FullName, "Levels.xml");
    }
}
