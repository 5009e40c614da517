/*
 * Declares the JSON shapes, written with JsonUtility, for the sign-in request and replies that
 * InfoManager.AddPlayerInfoToDB sends and reads. Also declares a component that only holds an
 * inspector-set link string.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using MoreMountains.Tools;
using Proyecto26;

[System.Serializable]
public class DBCredentials
{
    public string email;
    public string password;
    /// <summary>
    /// Kept as a string, so JsonUtility writes it as a quoted value; InfoManager passes "true"
    /// here.
    /// </summary>
    public string returnSecureToken;

    public DBCredentials(string email, string password, string returnSecureToken)
    {
        this.email = email;
        this.password = password;
        this.returnSecureToken = returnSecureToken;
    }
}
[System.Serializable]
public class DBLoginResponse
{
    public string kind;
    public string localId;
    public string email;
    public string displayName;
    /// <summary>
    /// InfoManager sends this token as the "auth" query parameter of its database post.
    /// </summary>
    public string idToken;
    public string registered;
    public string refreshToken;
    public string expiresIn;
}
[System.Serializable]
public class DBPostResponse
{
    public string name;
}

[System.Serializable]
public class DBPostResult
{
    public string name;
}

public class DatabaseManager : MonoBehaviour
{
    [Header("Database requirements:")]
    // Link
    public string DatabaseLink;

    private void Start()
    {
      
    }

    private void Update()
    {
        
    }
}
