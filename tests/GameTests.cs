/*
 * Plays the example through Host.Run as a user would and checks the scene objects and the printed
 * text. Each test starts from the main menu with the carried counts zeroed. Helpers look objects
 * up by name in the live scene. Tests run one at a time because the scene, the counts and
 * Console.Out are shared statics.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scene and the carried counts are static and shared.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    public GameTests()
    {
        // xUnit creates a new instance for every test, so this reloads the main menu each time.
        Host.Start();
        // The counts are static and survive scene loads, so they must be zeroed by hand.
        Array.Clear(GetObjects.numberObjects);
    }

    // Types the commands into the example as a user would and returns what it printed.
    private static string Play(params string[] lines)
    {
        StringWriter screen = new StringWriter();
        // Redirects Console.Out, so everything the commands and scripts print lands in the
        // returned text.
        Console.SetOut(screen);
        foreach (string line in lines)
        {
            Host.Run(line);
        }
        return screen.ToString();
    }

    private static GameObject Named(string name)
    {
        return GameObject.scene.Find(o => o.name == name);
    }

    private static GameObject[] Slots()
    {
        return Enumerable.Range(1, 4).Select(i => Named("slot" + i)).ToArray();
    }

    [Fact]
    public void MenuButtonsLoadTheirScenes()
    {
        foreach (string scene in new[] { "howto", "credits" })
        {
            Play("click " + scene);
            // A how-to or credits scene holds only its own menu object and the back button.
            Assert.Equal(new[] { scene, "back" }, GameObject.scene.Select(o => o.name));
            Play("click back");
            Assert.Equal("main", GameObject.scene[0].name);
        }
        Play("click play");
        Assert.Equal("game", GameObject.scene[0].name);
    }

    [Fact]
    public void CameraAndPlayerStartInTheSameQuadrant()
    {
        Play("click play");
        Vector3 player = Named("player").transform.position;
        // The player starts at x and z of plus or minus 5. The camera sits 10 above it and 3
        // behind, so a player at (5, 0, -5) puts the camera at (5, 10, -8).
        Assert.Equal(new[] { 5f, 0f, 5f }, new[] { Math.Abs(player.x), player.y, Math.Abs(player.z) });
        Assert.Equal(new Vector3(player.x, 10, -3 + player.z), Named("camera").transform.position);
    }

    [Fact]
    public void RoomsTakeFourDistinctSlots()
    {
        Play("click play");
        Vector3[] rooms = Enumerable.Range(1, 4).Select(i => Named("room" + i).transform.position).ToArray();
        Assert.Equal(4, rooms.Distinct().Count());
        Assert.All(rooms, p => Assert.Equal(2.21f, p.y));
    }

    [Fact]
    public void OneTableAndOneChairBreak()
    {
        Play("click play");
        foreach ((string kind, string broken) in new[] { ("table", "brokenTable"), ("chair", "brokenChair") })
        {
            Assert.NotNull(Assert.Single(GameObject.FindGameObjectsWithTag(broken)).GetComponent<RepairItem>());
            Assert.Null(Assert.Single(GameObject.FindGameObjectsWithTag(kind)).GetComponent<RepairItem>());
        }
    }

    [Fact]
    public void TakingFillsFreeSlotsAndCarriesCounts()
    {
        Play("click play", "pick screw 1", "pick plank 2", "click take");
        // One screw and two planks fill the first three slots in order, leaving slot 4 empty.
        Assert.Equal(new[] { "screw", "plank", "plank", null }, Slots().Select(s => s.GetComponent<Image>().sprite?.name));
        Assert.Equal(new[] { "Full", "Full", "Full", "Empty" }, Slots().Select(s => s.tag));
        Assert.Equal(new[] { 1, 2, 0, 0, 0, 0, 0 }, GetObjects.numberObjects);
    }

    [Fact]
    public void TakingRefusesTooManyOrMoreThanTheFreeSlots()
    {
        Play("click play");
        // Five items against four free slots are refused, and nothing is taken.
        Assert.Contains("You have selected too much objects", Play("pick screw 3", "pick plank 2", "click take"));
        Assert.All(Slots(), s => Assert.Equal("Empty", s.tag));
        Play("pick plank 0", "click take");
        // Three screws fill three slots, so asking for two more against one free slot is refused.
        Assert.Contains("You have to empty your inventory first", Play("pick screw 2", "click take"));
        Assert.Equal(new[] { "Full", "Full", "Full", "Empty" }, Slots().Select(s => s.tag));
        Assert.Equal(new[] { 3, 0, 0, 0, 0, 0, 0 }, GetObjects.numberObjects);
    }

    [Fact]
    public void RightClickEmptiesTheInventory()
    {
        Play("click play", "pick screw 2", "pick plank 1", "click take", "rightclick");
        Assert.All(Slots(), s => Assert.Equal(("Empty", null), (s.tag, s.GetComponent<Image>().sprite)));
        Assert.All(GetObjects.numberObjects, n => Assert.Equal(0, n));
    }

    [Fact]
    public void BagOpensAndClosesWithE()
    {
        // The prompt is printed during the enter command's frame.
        Assert.Contains("Press E to open the resource bag", Play("click play", "enter bag"));
        Play("key E");
        Assert.True(Named("bagpanel").activeSelf);
        Play("key E");
        Assert.False(Named("bagpanel").activeSelf);
    }

    [Fact]
    public void BagIgnoresEOutsideItsTrigger()
    {
        Play("click play", "key E");
        Assert.False(Named("bagpanel").activeSelf);
        Play("enter bag", "exit bag");
        Assert.DoesNotContain("Press E", Play("key E"));
        Assert.False(Named("bagpanel").activeSelf);
        // Leaving the trigger closes nothing, but further E presses are ignored.
        Play("enter bag", "key E", "exit bag", "key E");
        Assert.DoesNotContain("Press E", Play("key E"));
        Assert.False(Named("bagpanel").activeSelf);
    }

    [Fact]
    public void FIsFixingTheBrokenChairAndTable()
    {
        Play("click play", "pick hammer Hammer", "pick screw 3", "click take");
        GameObject chair = GameObject.FindGameObjectWithTag("brokenChair");
        Assert.Contains("Press F to fix the chair", Play("enter " + chair.name));
        Play("key F");
        Assert.DoesNotContain(chair, GameObject.scene);

        // Right click empties the slots before the table's screw and planks are taken.
        Play("rightclick", "pick screw 1", "pick plank 3", "click take");
        GameObject table = GameObject.FindGameObjectWithTag("brokenTable");
        Assert.Contains("Press F to fix the table", Play("enter " + table.name));
        Play("key F");
        Assert.DoesNotContain(table, GameObject.scene);
    }

    [Fact]
    public void RepairNeedsTheHammerAndEnoughResources()
    {
        Play("click play", "pick screw 3", "click take");
        GameObject chair = GameObject.FindGameObjectWithTag("brokenChair");
        GameObject table = GameObject.FindGameObjectWithTag("brokenTable");
        Assert.Contains("You need the hammer and 3 screw to fix the chair", Play("enter " + chair.name, "key F"));
        Assert.DoesNotContain("You need", Play("exit " + chair.name));

        Play("pick hammer Hammer", "rightclick", "pick screw 2", "click take");
        Assert.Contains("You need the hammer and 3 screw to fix the chair", Play("enter " + chair.name, "key F"));
        // The message reflects the hammer and resources actually needed, not just the ones
        // missing.
        Assert.Contains("You need the hammer, 1 screw and 3 planks to fix the table", Play("enter " + table.name, "key F"));
        Assert.Contains(chair, GameObject.scene);
        Assert.Contains(table, GameObject.scene);
    }

    [Fact]
    public void TimerBarEmptiesOverSixtySeconds()
    {
        Assert.DoesNotContain("Fin del juego", Play("click play", "wait 15"));
        // After 15 of 60 seconds the bar's x scale is 1 - 15/60 = 0.75.
        Assert.Equal(0.75, Named("bar").transform.localScale.x, 0.01);
        // Another 50 seconds makes 65 in total, past the limit, so the bar ends at 0.
        Assert.Contains("Fin del juego", Play("wait 50"));
        Assert.Equal(0, Named("bar").transform.localScale.x);
    }

    [Fact]
    public void DraggedItemFollowsThePointerFaded()
    {
        Play("click play");
        Named("canvas").GetComponent<Canvas>().scaleFactor = 2;
        // With scaleFactor 2, a drag delta of (10, 4) moves the anchor by (5, 2). The alpha is 0.6
        // while dragging.
        Assert.Contains("item Untagged (0, 0, 0) active scale (1, 1, 1) anchored (5, 2, 0) alpha 0.6", Play("drag item 10 4"));
        CanvasGroup group = Named("item").GetComponent<CanvasGroup>();
        // After OnEndDrag the item is opaque again and blocks raycasts.
        Assert.Equal((1f, true), (group.alpha, group.blocksRaycasts));
    }
}
