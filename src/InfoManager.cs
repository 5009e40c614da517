using UnityEngine;
using UnityEngine.SceneManagement;
using MoreMountains.Tools;
using Proyecto26;
using System;

// Classes to help format data to be submitted to the database we are using, firebase

[Serializable]
public class Player
{
    public string Username;
    public int Age;
    public string Country;
    public string KnowledgeOnVaccines;
    public int Score;
    public Question[] Questions;
    public string HowEducational;
    public string HowFun;

    public Player()
    {
        // Five slots, matching the five questions setMultipleChoiceAnswers fills.
        Questions = new Question[5];
    }

    public void setIntroQuizAnswers(string _Username, int _Age, string _Country, string _KnowledgeOnVaccines)
    {
        Username = _Username;
        Age = _Age;
        Country = _Country;
        KnowledgeOnVaccines = _KnowledgeOnVaccines;
    }

    public void setMultipleChoiceAnswers(int _Score, bool[] _CorrectAnswers, string[] _QuestionsAsked, string _HowEducational, string _HowFun)
    {
        Score = _Score;
        // Both arrays passed in must have at least five entries, or this loop throws
        // IndexOutOfRangeException.
        for (int i = 0; i < 5; ++i)
        {
            Questions[i] = new Question(_QuestionsAsked[i], _CorrectAnswers[i]);
        }
        HowEducational = _HowEducational;
        HowFun = _HowFun;
    }
}

[Serializable]
public class Question
{
    public string QuestionAsked;
    public bool Correct;

    public Question(string _QuestionAsked, bool _Correct)
    {
        QuestionAsked = _QuestionAsked;
        Correct = _Correct;
    }
}

/// <summary>
/// A single instance that survives scene changes; it holds the player's record, the character look
/// and the language manager.
/// </summary>
public class InfoManager : MonoBehaviour
{
    // Singleton instance settings 
    public static InfoManager instance;

    [Header("Database requirements:")]
    // Link
    public string DatabaseLink;

    private Player p;

    public Color CharacterSkinColorStorage;
    public int[] CharacterBodyIndexStorage = new int[4];

    [Header("Connections:")]
    public LocalizationManager LManager;

    private void Start()
    {
        // If a second copy is loaded with a later scene, it destroys itself, so the first instance
        // and its Player record stay in use.
        if (instance == null)
        {
            instance = this;
            // Don't destroy it on load so it stays active between scenes 
            DontDestroyOnLoad(instance.gameObject);
            p = new Player();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void SetPlayerQuizAnswers(string[] playerInfo)
    {
        // Expects Username, Age, Country and KnowledgeOnVaccines at indexes 0–3. Age must parse as
        // a short (-32768 to 32767), or short.Parse throws and nothing is stored.
        p.setIntroQuizAnswers(playerInfo[0], short.Parse(playerInfo[1]), playerInfo[2], playerInfo[3]);
    }

    public void SetPlayerMultipleChoiceAnswers(int score, bool[] correct, string[] asked, string howeducational, string howfun)
    {
        p.setMultipleChoiceAnswers(score, correct, asked, howeducational, howfun);
    }
    

    // Function to submit player info to database 
    public void AddPlayerInfoToDB()
    {

        // Parse Player info to json for submission 
        string requestBody = JsonUtility.ToJson(p);

        var data = new DBCredentials("game.service@mail.example", "YOUR_PASSWORD", "true");
        string body = JsonUtility.ToJson(data);

        // Credentials needed for submission of Json array 
        string APIKey = "YOUR_API_KEY";
        // Sign-in returns an idToken, which the database accepts as its "auth" query parameter.
        string url = "https://identitytoolkit.googleapis.com/v1/accounts:signInWithPassword?key=" + APIKey;
        string db_url = "https://game-database.example/.json";

        // Sending email and password, then checking if credentials were valid 
        var login = RestClient.Post<DBLoginResponse>(new RequestHelper
        {
            Uri = url,
            Timeout = 10,
            BodyString = body //keep request body as a string
        }).Then(response =>
        {
            // Valid, send the player info to the database
            RestClient.Post<DBPostResponse>(new RequestHelper
            {
                Uri = db_url,
                Timeout = 10,
                BodyString = requestBody,
                // store responses idToken in Params, to be used for authorization for database
                Params = new System.Collections.Generic.Dictionary<string, string> { { "auth", response.idToken } }

            }).Then(databasereturnvalue =>
            {
                // If everything succeeds, log the success
                Debug.Log("Successfully authorized access to database");
            }).Catch(err =>
            {
                // This catch only covers the database post; failures in sign-in are handled by
                // login.Catch below.
                Debug.Log("Error authorizing access to database");
            });
        });

        // If anything in the login chain failed, execute this code 
        login.Catch(err =>
        {
            // if any errors occurred, print them and exit the function
            Debug.Log("Error authorizing access to database");
        });

        // Starts a fresh record for the next player; the authorised post already holds its own
        // JSON, taken earlier.
        p = new Player();
    }
}
