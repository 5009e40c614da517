/*
 * Tests InfoManager against a local DatabaseServer whose URL is passed in through the
 * RESTCLIENT_HOST environment variable. The first test fills in answers, loads the MainMenu scene
 * while a second InfoManager exists, and checks that the original survives as InfoManager.instance
 * before it stores records. The second test points at a stopped server and reads console output
 * for the sign-in error.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayerRecordTests : SceneTest
{
    [Fact]
    public void RecordIsSignedInAndStoredAndASecondInfoManagerLeavesItAlone()
    {
        var server = new DatabaseServer(0);
        Environment.SetEnvironmentVariable("RESTCLIENT_HOST", server.Url);
        InfoManager info = Info(GameLanguage.English);
        var menuOnly = new GameObject("MenuOnly");
        // Advances the engine loop once so the new components start before any answers are set.
        EngineLoop.Step();
        info.SetPlayerQuizAnswers(new[] { "Ana", "12", "Chile", "Some" });

        SceneManager.LoadScene("MainMenu");
        InfoManager second = Info(GameLanguage.English);
        EngineLoop.Step();
        // Unity's overloaded == reports destroyed objects as null, so these checks see the scene
        // load remove MenuOnly and the duplicate manager.
        Assert.True(menuOnly == null);
        Assert.True(second == null);
        Assert.Same(info, InfoManager.instance);

        // A score of 3 with Q2 marked false, which the check on Questions[1] expects.
        info.SetPlayerMultipleChoiceAnswers(3, new[] { true, false, true, true, false }, new[] { "Q1", "Q2", "Q3", "Q4", "Q5" }, "Very", "Quite");
        info.AddPlayerInfoToDB();
        info.AddPlayerInfoToDB();
        server.Stop();

        // Each record is stored once, by the signed-in post alone.
        Assert.Equal(new[] { "/.json" }, server.Records.Keys);
        JsonElement[] records = server.Records["/.json"].Values.Select(r => JsonDocument.Parse(r).RootElement).ToArray();
        Assert.Equal(2, records.Length);
        // Exactly one of the two stored records has a string Username, since Single throws if none
        // or both do.
        JsonElement record = records.Single(r => r.GetProperty("Username").ValueKind == JsonValueKind.String);
        Assert.Equal("Ana", record.GetProperty("Username").GetString());
        Assert.Equal(12, record.GetProperty("Age").GetInt32());
        Assert.Equal("Chile", record.GetProperty("Country").GetString());
        Assert.Equal(3, record.GetProperty("Score").GetInt32());
        Assert.Equal(new[] { "Q1", "Q2", "Q3", "Q4", "Q5" }, record.GetProperty("Questions").EnumerateArray().Select(q => q.GetProperty("QuestionAsked").GetString()));
        Assert.False(record.GetProperty("Questions")[1].GetProperty("Correct").GetBoolean());
        Assert.Equal("Very", record.GetProperty("HowEducational").GetString());
        Assert.Equal("Quite", record.GetProperty("HowFun").GetString());
    }

    [Fact]
    public void FailedSignInIsLogged()
    {
        var server = new DatabaseServer(0);
        // Stopping the server before its URL is used makes the sign-in fail.
        server.Stop();
        Environment.SetEnvironmentVariable("RESTCLIENT_HOST", server.Url);
        InfoManager info = Info(GameLanguage.English);
        EngineLoop.Step();
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        // The finally block puts the real console back even if the call throws.
        try { info.AddPlayerInfoToDB(); }
        finally { Console.SetOut(console); }
        Assert.Contains("Error authorizing access to database", log.ToString());
    }
}
