/*
 * Tests warp gates, the world map screen, the symbol map and the map marker. A gate is placed one
 * unit above the player and activated, so the up arrow reaches it, and the test calls OpenCanvas
 * itself after the press. The visited list in UserData_WorldMap decides which gates open, which
 * map entries can be selected and which tiles are drawn. Bought chapter detail, found secret areas
 * and destroyed objects change how a visited tile looks.
 */
using UnityEngine;
using Xunit;

public class WarpTests : WorldTest
{
    /// <summary>
    /// Both properties read the singleton again on every access and do not cache it.
    /// </summary>
    static WorldMapUI Map { get { return Singleton<WorldMapUI>.Instance; } }
    static UserData_WorldMap Visits { get { return Singleton<UserData_WorldMap>.Instance; } }

    static WarpGate GateInFrontOfPlayer(int mapIndex)
    {
        WarpGate gate = World.Gate("WarpGate", Player.transform.position + new Vector3(0f, 1f, 0f), mapIndex);
        gate.gameObject.SetActive(true);
        // Runs five frames after activation, before any key is pressed.
        EngineLoop.Run(5);
        return gate;
    }

    [Fact]
    public void UpAtAWarpGateOpensTheWorldMapAndAVisitedMapIsATeleport()
    {
        NewGame();
        WarpGate gate = GateInFrontOfPlayer(0);
        // Holding up for two frames starts the warp: the gate plays Open and the player loses
        // input.
        Press(KeyCode.UpArrow, 2);
        Assert.True(gate.b_isWarpStarted);
        Assert.True(gate._Anim.GetCurrentAnimatorStateInfo(0).IsName("Open"));
        Assert.False(Player.b_CanGetInput);
        gate.OpenCanvas();
        EngineLoop.Step();
        Assert.True(Map.isOn);
        Assert.Equal(0, Map.n_Selected);
        // Only the starting map has been visited, so right leaves the selection at 0.
        Press(KeyCode.RightArrow);
        Assert.Equal(0, Map.n_Selected);

        // Escape closes the map, turns the gate back to Close and returns input to the player.
        Press(KeyCode.Escape);
        Assert.False(Map.isOn);
        Assert.False(gate.b_isWarpStarted);
        Assert.True(gate._Anim.GetCurrentAnimatorStateInfo(0).IsName("Close"));
        Assert.True(Player.b_CanGetInput);

        // Marking 102 as visited makes the second entry selectable. Confirming it loads Ch1_2,
        // whose scene number is 102.
        Visits.playerVisitMap.Add(102);
        Press(KeyCode.UpArrow, 2);
        gate.OpenCanvas();
        EngineLoop.Step();
        Press(KeyCode.RightArrow);
        Assert.Equal(1, Map.n_Selected);
        Press(KeyCode.Z);
        Assert.False(Map.isOn);
        RunUntilPlayable("Ch1_2");
        Assert.Equal("Ch1_2", ActiveScene);
        Assert.Equal(102, Singleton<SceneNumber>.Instance.sceneNumber);
        Assert.True(Player.b_CanGetInput);
    }

    [Fact]
    public void AGateWhoseMapWasNotVisitedStaysShut()
    {
        NewGame();
        // Map index 2 is not visited in a new game, so up starts no warp and the player keeps
        // input.
        WarpGate gate = GateInFrontOfPlayer(2);
        Press(KeyCode.UpArrow, 2);
        Assert.False(gate.b_isWarpStarted);
        Assert.True(Player.b_CanGetInput);
    }

    [Fact]
    public void MapTilesShowVisitedMapsAsBoxesOrInTheDetailBoughtWithTheirSecretsAndWalls()
    {
        NewGame();
        MapInfomation first = Map.mapInfos[0], second = Map.mapInfos[1], third = Map.mapInfos[2];
        Visits.playerVisitMap.Add(102);
        // Passing null opens the map without a gate; only visited tiles show, the unvisited third
        // stays hidden.
        Map.OnWarpWorldMap(null);
        Assert.True(first.imgsObj.activeSelf);
        Assert.True(second.imgsObj.activeSelf);
        Assert.False(third.imgsObj.activeSelf);
        // A visited tile without bought detail uses the box sprite, the non-detail object and an
        // outline. The selected first tile takes _SelectColor.
        Assert.Same(second.boxSprite, second.mainImg.sprite);
        Assert.True(second.nonDetailObj.activeSelf);
        Assert.True(second.boxOutline.b_isOn);
        Assert.True(first.boxOutline.b_isSelected);
        Assert.False(second.boxOutline.b_isSelected);
        Assert.Equal(Map._SelectColor, first.mainImg.color);
        Map.OffWorldMap();

        // Buying chapter 0's detail switches tiles to detail sprites and detail colours. Recording
        // secret area 1 and destroyed object 700 hides the first secret image and shows the broken
        // wall.
        Singleton<MapSellerManager>.Instance.ChangeChapterDetail(0, true);
        Visits.AddSecretArea(1);
        Singleton<ObjectManager>.Instance.AddDestroyObject(700);
        Map.OnWarpWorldMap(null);
        Assert.Same(second.detailSprite, second.mainImg.sprite);
        Assert.True(second.detailObj.activeSelf);
        Assert.False(second.boxOutline.b_isOn);
        Assert.False(second.secretAreaImgs[0].enabled);
        Assert.Same(Singleton<SpriteManager>.Instance.spr_WorldMap_AideBrokenWall, second.img_AideWall[0].sprite);
        Assert.Equal(Map._DetailSelectColor, first.mainImg.color);
        Assert.Equal(Map._DetailUnSelectColor, second.mainImg.color);
    }

    [Fact]
    public void TheSymbolMapTeleportsToTheSceneOfItsButton()
    {
        NewGame();
        UI_SymbolMap symbols = Singleton<UI_SymbolMap>.Instance;
        symbols.OnSymbolMap();
        Assert.True(symbols.SymbolMap.activeSelf);
        // Button index 2 leads to Ch1_3, and arriving marks map 103 as visited.
        symbols.MoveScene(2);
        RunUntilPlayable("Ch1_3");
        Assert.Equal("Ch1_3", ActiveScene);
        Assert.True(Visits.CheckVisitMap(103));
        Press(KeyCode.Escape);
        Assert.False(symbols.SymbolMap.activeSelf, "the back key closes the map");
    }

    [Fact]
    public void ThePlayersPlaceInTheStageIsMappedOntoTheMapScreen()
    {
        NewGame();
        PosCalc_Local marker = World.MapMarker(new Vector3(-10f, -5f, 0f), new Vector2(40f, 20f));
        marker.gameObject.SetActive(true);
        Player.transform.position = new Vector3(10f, 5f, 0f);
        // The marker spans 40 by 20 from (-10, -5), so a player at (10, 5) sits halfway on both
        // axes. The expected (960, 540) is half of 1920 by 1080.
        Assert.Equal(new Vector3(960f, 540f, 0f), marker.CalculPlayerPos());
    }
}
