using UnityEngine;

/// <summary>
/// The "menu" scene as it holds its objects: the event manager, the menu with its music and sound X icons,
/// the login button, and the login dialog that carries SocialLoginController.
/// </summary>
public static class MenuScene
{
    public static SceneMenu Build()
    {
        FirstScene.Make<EventManager>();
        FirstScene.Services();
        SocialLoginController login = Scene.Dialog<SocialLoginController>();
        return FirstScene.Make<SceneMenu>(menu =>
        {
            menu._loginDialog = login.gameObject;
            menu._loginButton = new GameObject("LoginButton");
        });
    }

    public static SocialLoginController Login(SceneMenu menu)
    {
        return menu._loginDialog.GetComponent<SocialLoginController>();
    }
}
