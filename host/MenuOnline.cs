/*
 * Builds the dialogs for changing the nickname and picture, and the ranking board with its button
 * on the main menu. The nickname OK button receives the input, error label, price and random
 * button it needs. The confirm dialog's OK and Cancel buttons are wired to the rename component
 * and the dialog root. BuildOnline finds the MAIN board through menus, so BuildMain must have run
 * first.
 */
using UnityEngine;
using UI;
using static Scene;

// Nickname, picture and rankings; competitions and multiplayer.
public static partial class Scenes
{
    static void BuildOnline(MenuRootController menuRoot)
    {
        GameObject nick = DialogOf(DialogType.EditUserNickname);
        GameObject okButton = Obj("NickNameOKButton", nick);
        okButton.AddComponent<UIButton>();
        NickNameOKButton ok = okButton.AddComponent<NickNameOKButton>();
        ok.nickName = Input(nick, "NickNameInput");
        ok.labError = Label(nick, "NickNameError");
        // The OK button holds the rename price: 10 of CostType.Diamond.
        ok.costInfo = Cost(CostType.Diamond, 10);
        GameObject random = Button<RandomNicknameButton>(nick).gameObject;
        ok.labRandomBtn = Label(random, "RandomLabel", "Random");
        // The OK button keeps the random button's label and collider in its own fields. The
        // collider is created here because the random button does not get one elsewhere in this
        // method.
        ok.colRandomBtn = random.AddComponent<BoxCollider>();
        Fill(ok);

        GameObject confirm = DialogOf(DialogType.ChangeNicknameConfirm);
        ChangeNicknameConfirmDialog rename = confirm.AddComponent<ChangeNicknameConfirmDialog>();
        Label(confirm, "RenameTip", "Renaming costs");
        rename.labCount = Label(confirm, "RenameCost");
        Fill(rename);
        // Tap wires RenameOKButton to the rename component's ChangeName method.
        Tap(confirm, "RenameOKButton", rename, "ChangeName");
        Obj("RenameCancelButton", confirm).AddComponent<UIButton>().onClick.Add(new EventDelegate(dialogRootOf(), "CloseDialog"));

        GameObject picture = DialogOf(DialogType.EditUserPicture);
        for (int i = 0; i < 8; i++)
        {
            GameObject go = Obj("Head" + i, picture);
            go.AddComponent<UIButton>();
            EditUserPicture head = go.AddComponent<EditUserPicture>();
            // iconId equals the loop index: Head3 selects picture 3. The eight heads cover IDs 0
            // to 7.
            head.iconId = i;
            head.goSelectedTag = Obj("SelectedTag", go);
            Label(head.goSelectedTag, "SelectedLabel", "Head" + i + " selected");
            Fill(head);
        }
        // The OK button also closes the dialog (its inspector onClick).
        GameObject pictureOK = Obj("PictureOKButton", picture);
        pictureOK.AddComponent<EditUserPictureOKButton>();
        pictureOK.AddComponent<UIButton>().onClick.Add(new EventDelegate(dialogRootOf(), "CloseDialog"));

        // The RankController sits under ui rather than inside the rank dialog.
        Add<RankController>(ui, "RankController");
        Button<RankButton>(menus.Find(m => m.type == MenuType.MAIN).menuItems[0]);
        GameObject rank = DialogOf(DialogType.Rank);
        RankDialog board = rank.AddComponent<RankDialog>();
        board.grdTitle = Add<UIBetterGrid>(rank, "TitleGrid");
        board.showDiamond = Obj("DiamondShow", rank).AddComponent<RankDiamondShow>();
        // The diamond view and the competition view each get a row for the player's own entry and
        // a grid for everyone else. Both are built the same way.
        board.showDiamond.selfItem = Fill<RankDiamondItemShow>(board.showDiamond.gameObject, "SelfItem");
        board.showDiamond.grdItem = Add<UIBetterGrid>(board.showDiamond.gameObject, "Grid");
        board.showComp = Obj("CompShow", rank).AddComponent<RankCompShow>();
        board.showComp.selfItem = Fill<RankCompItemShow>(board.showComp.gameObject, "SelfItem");
        board.showComp.grdItem = Add<UIBetterGrid>(board.showComp.gameObject, "Grid");
        // The two views are filled before the board that holds them.
        Fill(board.showDiamond);
        Fill(board.showComp);
        Fill(board);
    }
}
