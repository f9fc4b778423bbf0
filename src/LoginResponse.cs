/*
 * Plain holder for four session values, each a private field behind a get/set property. Nothing in
 * this class fills them, so a new instance has all four null.
 */
using UnityEngine;

class LoginResponse
{
    private string sessionKey;
    private string nameFirst;
    private string nameLast;
    private string groupName;

    public LoginResponse()
    {

    }

    public string SessionKey { get { return sessionKey; } set { sessionKey = value; } }
    public string NameFirst { get { return nameFirst; } set { nameFirst = value; } }
    public string NameLast { get { return nameLast; } set { nameLast = value; } }
    public string GroupName { get { return groupName; } set { groupName = value; } }
}
