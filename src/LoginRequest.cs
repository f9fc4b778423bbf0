/*
 * Holds login credentials and turns them into a Hashtable with the lowercase keys "username" and
 * "password", which JSONTest then JSON-encodes into the login URL.
 */
using UnityEngine;
using System.Collections;

public class LoginRequest
{
    private string username;
    private string password;

    public LoginRequest()
    {

    }

    public string Username { get { return username; } set { username = value; } }
    public string Password { get { return password; } set { password = value; } }

    public Hashtable ConvertToHashtable()
    {
        Hashtable _table = new Hashtable();

        _table.Add( "username", username );
        _table.Add( "password", password );

        return _table;
    }
}
