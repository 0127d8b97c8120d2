/*
 * Builds the Loading scene in code: an account panel with a name window and a Facebook login
 * button, then one object for each account, store, ads, lives and popup manager. Every button is
 * wired with a lambda that finds its target only when pressed. NameWindow also builds the main
 * menu's change-name window, and the caller chooses which EditNameWindow method the confirm button
 * calls.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // Loading: the account panel (name window, Facebook button) and the managers that persist.
    static void Loading()
    {
        var loading = B.Obj("Loading");
        var panel = B.Obj("LoadingPanel", loading, false);
        B.Add<global::Loading>(loading, "loadingPanel", panel);
        // The lambda receives the EditNameWindow that NameWindow creates, so one builder serves
        // both first naming here and renaming in the menu.
        NameWindow("NameWindow", panel, "ConfirmButton", "Confirm", w => w.ConfirnNamePressed());
        var fb = B.Button("FacebookButton", panel, "Log In With Facebook");
        // Loading.Instance is read on each click rather than captured now.
        fb.GetComponent<Button>().onClick.AddListener(() => global::Loading.Instance.LoginViaFB());

        B.Add<PlayFabManager>(B.Obj("PlayFabManager"));
        B.Add<FacebookController>(B.Obj("FacebookController"));
        B.Add<AvatarController>(B.Obj("AvatarController"), "_defaultAvatar", B.Blank());
        var ads = B.Obj("MasterAdListener");
        B.Add<MasterAdListener>(ads);
        B.Add<Purchaser>(ads); // on a persistent object, so the shops of every scene reach it
        B.Add<StoreManager>(B.Obj("StoreManager"));
        B.Add<LivesManager>(B.Obj("LivesManager"));
        var popups = B.Obj("PopUpsManger");
        var window = B.Obj("PopUpWindow", popups, false);
        // w stays null while the three buttons are built; their lambdas read it only when pressed,
        // after the assignment below has run.
        PopUpWindow w = null;
        w = B.Add<PopUpWindow>(window, "titleText", B.Text("PopUpTitle", window), "descriptionText", B.Text("PopUpDescription", window),
            "okButton", B.Button("OkButton", window, "OK", () => w.YesPressed()), "yesButton", B.Button("YesButton", window, "Yes", () => w.YesPressed()),
            "noButton", B.Button("NoButton", window, "No", () => w.NoPressed()));
        B.Add<PopUpsManger>(popups, "popUpWindow", w);
    }

    // The name window: typing calls NameWasChanged (the field's value-changed event); confirm starts
    // disabled until a good name is typed.
    static GameObject NameWindow(string name, GameObject parent, string confirmName, string caption, System.Action<EditNameWindow> onConfirm)
    {
        var go = B.Obj(name, parent);
        var input = B.Obj("NameInput", go).AddComponent<InputField>();
        // Confirm's lambda and the value-changed listener both capture window while it is still
        // null and read it only when their events fire.
        EditNameWindow window = null;
        var confirm = B.Button(confirmName, go, caption, () => onConfirm(window));
        var custom = B.Add<CustomButton>(confirm, "isEnabled", false, "button", confirm.GetComponent<Button>(),
            "textGroup", confirm.AddComponent<CanvasGroup>());
        window = B.Add<EditNameWindow>(go, "nameInputField", input, "confirmButton", custom);
        // The new text passed by the event is discarded; only the call is forwarded.
        input.onValueChanged.AddListener(_ => window.NameWasChanged());
        return go;
    }
}
