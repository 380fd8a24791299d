using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: builds each scene's objects and wires them as its inspector would,
/// runs frames, and turns typed commands into the clicks that the scene hands to the scripts.
/// </summary>
public class Game
{
    Func<string> report = () => "no scene loaded";

    public static void Main()
    {
        Game game = new Game();
        for (string line = Console.ReadLine(); line != null; line = Console.ReadLine())
        {
            Console.WriteLine(game.Execute(line));
        }
    }

    /// <summary>Runs one command, then one frame, and returns what the scene shows or what was wrong.</summary>
    public string Execute(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            return (words.Length == 0 ? "no command" : Command(words[0], words.Skip(1).ToArray())) ?? report();
        }
        catch (Exception e)
        {
            return e.GetType().Name + ": " + e.Message;
        }
    }

    string Command(string name, string[] arguments)
    {
        string argument = arguments.FirstOrDefault();
        string wrong = null;
        CarControlScript car = Find<CarControlScript>();
        if (car == null && new[] { "drag", "release", "rpm", "hit" }.Contains(name))
        {
            return "no car in this scene";
        }
        switch (name)
        {
            case "scene":
                wrong = Load(argument);
                break;
            case "call":
                wrong = Call(argument, arguments.ElementAtOrDefault(1));
                break;
            case "pick":
                Pick(int.Parse(argument));
                break;
            case "drag":
                car.steering.GetComponent<SteeringScript>().OnDrag(new PointerEventData { delta = new Vector2(Number(argument), 0) });
                break;
            case "release":
                car.steering.GetComponent<SteeringScript>().OnPointerUp(new PointerEventData());
                break;
            case "rpm":
                // The physics engine's part: every wheel turns at that rate, and the body moves to match.
                float rpm = Number(argument);
                foreach (WheelCollider wheel in new[] { car.wheelFL, car.wheelFR, car.wheelRL, car.wheelRR })
                {
                    wheel.rpm = rpm;
                }
                car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, car.wheelRL.radius * 2 * Mathf.PI * rpm / 60);
                break;
            case "hit":
                GameObject hit = GameObject.FindGameObjectWithTag(argument ?? "");
                if (!hit)
                {
                    return "unknown tag: " + argument;
                }
                car.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = hit });
                break;
            case "wait":
                PlayerLoop.Run(Number(argument));
                return null;
            default:
                return "unknown command: " + name;
        }
        if (wrong == null)
        {
            PlayerLoop.Run(Time.deltaTime);
        }
        return wrong;
    }

    string Load(string scene)
    {
        Func<Func<string>> build = scene switch
        {
            "MainMenu" => MainMenu,
            "LearningMaterial" => LearningMaterial,
            "LearningItems" => LearningItems,
            "Questioner" => Questioner,
            "Level" => Level,
            _ => null,
        };
        if (build == null)
        {
            return "unknown scene: " + scene;
        }
        SceneManager.LoadScene(scene);
        new GameObject("Keeper", typeof(OnlyOneInstance2));
        report = build();
        return null;
    }

    /// <summary>A UI control's click, wired to a public handler of a script in the scene.</summary>
    static string Call(string handler, string argument)
    {
        string[] names = handler.Split('.');
        Type type = typeof(CarControlScript).Assembly.GetType(names[0]);
        object script = type == null ? null : UnityEngine.Object.FindObjectOfType(type);
        MethodInfo method = names.Length == 2 ? script?.GetType().GetMethod(names[1]) : null;
        if (method == null)
        {
            return "unknown handler: " + handler;
        }
        object[] values = method.GetParameters().Select(parameter => parameter.ParameterType == typeof(GameObject)
            ? GameObject.Find(argument)
            : Convert.ChangeType(argument, parameter.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        if (values.Contains(null))
        {
            return "unknown object: " + argument;
        }
        method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, values, null);
        return null;
    }

    /// <summary>Ticks option n of the shown question; the others go off, as in a toggle group.</summary>
    static void Pick(int n)
    {
        Transform shown = GameObject.Find("QuestionContainer").transform.GetChild(0);
        for (int k = 1; k <= 4; k++)
        {
            shown.GetChild(k).GetComponent<Toggle>().isOn = k == n;
        }
    }

    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    static string Show(float value)
    {
        return (value + 0f).ToString("0.##", CultureInfo.InvariantCulture);
    }

    static T Find<T>() where T : Component
    {
        return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
    }

    static GameObject Make(string name, GameObject parent = null, string tag = "Untagged")
    {
        GameObject made = new GameObject(name) { tag = tag };
        made.transform.SetParent(parent?.transform, false);
        return made;
    }

    static T Make<T>(string name, GameObject parent = null) where T : Component, new()
    {
        return Make(name, parent).AddComponent<T>();
    }

    static GameObject Hidden(string name, GameObject parent = null)
    {
        GameObject hidden = Make(name, parent);
        hidden.SetActive(false);
        return hidden;
    }

    static Text Label(string name, GameObject parent, string text)
    {
        Text label = Make<Text>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>An Image showing the sprite, with child 0 a Text naming it.</summary>
    static GameObject Picture(string name, GameObject parent, Sprite sprite)
    {
        GameObject picture = Make(name, parent);
        picture.AddComponent<Image>().sprite = sprite;
        Label("Label", picture, sprite.name);
        return picture;
    }

    static string Pictures(IEnumerable<GameObject> pictures)
    {
        return string.Join("\n", pictures.Select(picture => picture.name + ": " + picture.GetComponent<Image>().sprite.name + " \"" + picture.GetComponentInChildren<Text>().text + "\""));
    }

    static Func<string> MainMenu()
    {
        Button[] buttons = new[] { "Learning Material", "Theory Test", "Driving" }.Select(name => Make<Button>(name)).ToArray();
        foreach (Button button in buttons)
        {
            button.interactable = false;
        }
        Make<MainMenuPanel>("MainMenuPanel").menuButtons = buttons;
        return () => string.Join("\n", buttons.Select(button => button.name + ": " + (button.interactable ? "interactable" : "locked")));
    }

    static Func<string> LearningMaterial()
    {
        LearningMaterialPanel panel = Make<LearningMaterialPanel>("LearningMaterialPanel");
        Sprite[] topics = Resources.LoadAll<Sprite>("LearningMaterial");
        panel.icons = topics.Select((topic, i) => Picture("Icon" + (i + 1), panel.gameObject, topic)).ToArray();
        GameObject description = Hidden("DescriptionPanel");
        GameObject container = panel.descriptionContainer = Hidden("DescriptionContainer", description);
        GameObject prefabs = Hidden("Prefabs");
        panel.descriptionPages = topics.SelectMany(topic => Resources.LoadAll<Sprite>(topic.name))
            .Select(item => Label(item.name, prefabs, "About " + item.name).transform).ToArray();
        return () => Pictures(panel.icons) + "\nDescription: " + (description.activeInHierarchy
            ? "open: " + string.Join(", ", Enumerable.Range(0, container.transform.childCount).Select(i => container.transform.GetChild(i).name + " \"" + container.transform.GetChild(i).GetComponent<Text>().text + "\""))
            : "closed");
    }

    static Func<string> LearningItems()
    {
        generateitems items = Make<generateitems>("generateitems");
        items.buttons = Resources.LoadAll<Sprite>("LearningMaterial")
            .Select((topic, i) => Picture("Button" + (i + 1), Make("Slot" + (i + 1), items.gameObject), topic)).ToArray();
        return () => Pictures(items.buttons);
    }

    /// <summary>Forty placeholder questions, kept under an inactive parent; the right option says so.</summary>
    static Func<string> Questioner()
    {
        QuestionerPanel panel = Make<QuestionerPanel>("QuestionerPanel");
        GameObject container = panel.questionContainer = Make("QuestionContainer", panel.gameObject);
        GameObject prefabs = Hidden("Prefabs");
        for (int n = 1; n <= 40; n++)
        {
            GameObject question = Make("Question" + n, prefabs);
            Label("Text", question, "Placeholder question " + n + ": which option is right?");
            for (int k = 1; k <= 4; k++)
            {
                bool right = k == n % 4 + 1;
                GameObject option = Make("Option" + k, question, right ? "answer" : "Untagged");
                option.AddComponent<Toggle>();
                Make("Background", option);
                Label("Label", option, right ? "Right" : "Wrong");
            }
            panel.questions.Add(question);
        }
        panel.esuranceWindow = Hidden("FeedbackWindow");
        panel.ensuranceText = Label("Text", panel.esuranceWindow, "");
        panel.currentQuestionText = Label("Counter", null, "");
        panel.currentScoreText = Label("Score", null, "");
        GameObject final = panel.finalscreenQuestioner = Hidden("FinalScreen");
        panel.scoreTextonfinalquestioner = Label("ScoreText", final, "");
        Make("Home", final);
        Make("Retry", final);
        Button driving = Make<Button>("Driving", final);
        driving.interactable = false;
        return () =>
        {
            List<string> lines = new List<string> { panel.currentQuestionText.text };
            for (int q = 0; q < container.transform.childCount; q++)
            {
                Transform shown = container.transform.GetChild(q);
                lines.Add(shown.GetChild(0).GetComponent<Text>().text);
                for (int k = 1; k <= 4; k++)
                {
                    lines.Add(k + " [" + (shown.GetChild(k).GetComponent<Toggle>().isOn ? "x" : " ") + "] " + shown.GetChild(k).GetChild(1).GetComponent<Text>().text);
                }
            }
            lines.Add("Score: " + panel.currentScoreText.text);
            if (panel.esuranceWindow.activeSelf)
            {
                lines.Add("Feedback: " + panel.ensuranceText.text);
            }
            if (final.activeSelf)
            {
                lines.Add("Final: " + panel.scoreTextonfinalquestioner.text + " (Driving " + (driving.interactable ? "interactable" : "locked") + ")");
            }
            lines.Add("Progress: " + PlayerPrefs.GetInt("Progress"));
            return string.Join("\n", lines);
        };
    }

    static Func<string> Level()
    {
        GameObject body = Make("Car");
        body.AddComponent<Rigidbody>();
        AudioSource engine = body.AddComponent<AudioSource>();
        GameObject[] cameras = { Make("Camera1", body), Hidden("Camera2", body) };
        CarControlScript car = body.AddComponent<CarControlScript>();
        WheelCollider[] wheels = new WheelCollider[4];
        Transform[] meshes = new Transform[4];
        string[] places = { "FL", "FR", "RL", "RR" };
        for (int i = 0; i < 4; i++)
        {
            wheels[i] = Make<WheelCollider>("Wheel" + places[i]);
            wheels[i].radius = 0.35f;
            wheels[i].suspensionDistance = 0.2f;
            wheels[i].transform.position = new Vector3(i % 2 * 1.6f, 0.5f, i / 2 * -2.5f);
            meshes[i] = Make("WheelMesh" + places[i]).transform;
        }
        car.wheelFL = wheels[0];
        car.wheelFR = wheels[1];
        car.wheelRL = wheels[2];
        car.wheelRR = wheels[3];
        car.wheelFLTrans = meshes[0];
        car.wheelFRTrans = meshes[1];
        car.wheelRLTrans = meshes[2];
        car.wheelRRTrans = meshes[3];
        GameObject[] panels = { car.carControlPanel = Make("CarControlPanel"), car.GameOverPanel = Hidden("GameOverPanel"), car.levelCompletePanel = Hidden("LevelCompletePanel") };
        car.steering = Make<SteeringScript>("SteeringWheel", car.carControlPanel).gameObject;
        car.LightMaterials = new[] { new Material("Normal"), new Material("Brake"), new Material("Reverse") };
        car.BackLights = new[] { Make<Renderer>("BackLightL").gameObject, Make<Renderer>("BackLightR").gameObject };
        car.gearRatio = new[] { 20, 40, 60 };
        car.leveltime = 65;
        car.leveltimeText = Label("LevelTime", null, "");
        car.maxBrakeTorque = 3000;
        car.deaccelerationSpeed = 200;
        Make<CycleThroughCameras>("CameraSwitch").cameras = cameras;
        Destroyaftertime smoke = Make<Destroyaftertime>("Smoke");
        smoke.timetoDestroy = 3;
        Make("Hurdle", null, "Hurdle");
        Make("Finish", null, "Finish");
        return () => string.Join("\n",
            "Time " + car.leveltimeText.text + ", speed " + car.currentSpeed + " km/h",
            "Rear wheels: motor " + car.wheelRL.motorTorque + ", brake " + car.wheelRL.brakeTorque,
            "Front steer " + Show(car.wheelFL.steerAngle) + ", " + Show(car.wheelFR.steerAngle),
            "Wheel mesh FL: height " + Show(meshes[0].position.y) + ", angles " + Show(meshes[0].localEulerAngles.x) + " " + Show(meshes[0].localEulerAngles.y) + " " + Show(meshes[0].localEulerAngles.z),
            "Back lights " + car.BackLights[0].GetComponent<Renderer>().material?.name + ", engine pitch " + Show(engine.pitch),
            "Panels on: " + string.Join(", ", panels.Where(panel => panel.activeSelf).Select(panel => panel.name)),
            "Camera " + (cameras.FirstOrDefault(camera => camera.activeSelf)?.name ?? "none") + ", smoke " + (smoke ? "there" : "gone"));
    }
}
