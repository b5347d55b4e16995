/*
 * Checks Module's helpers for lists held as comma-separated strings; item positions are 1-based,
 * as GetItemPos("a,b,c", 2) giving "b" and CheckItem giving 3 for "c" show, and an item not found
 * gives -1. Module is added to a fresh GameObject after EngineHost.Reset, since it is a component.
 */
using UnityEngine;
using Xunit;

// Module's comma-separated list helpers; no scene calls them, so they run in-process on the engine.
[Collection("EngineHost")]
public class ModuleTests
{
    [Fact]
    public void ModuleStringListFunctions()
    {
        EngineHost.Reset();
        Module m = new GameObject("module").AddComponent<Module>();
        Assert.Equal("3,4,5", m.CreateSequensialNumber(3, 5));
        Assert.Equal("5,4,3", m.CreateSequensialNumber(5, 3));
        Assert.Equal("b", m.GetItemPos("a,b,c", 2));
        Assert.Equal(3, m.GetItemCount("a,b,c"));
        Assert.Equal(3, m.CheckItem("c", "a,b,c"));
        Assert.Equal(-1, m.CheckItem("d", "a,b,c"));
        Assert.Equal("a,b,c,d", m.AddItem("a,b,c", "d"));
        Assert.Equal("a,x,b,c", m.AddItem("a,b,c", "x", 2));
        Assert.Equal("a,c", m.CutText("a,b,c", 2));
        // With two positions, CutText removes items 2 through 3, leaving "a,d".
        Assert.Equal("a,d", m.CutText("a,b,c,d", 2, 3));
        Assert.Equal("a,c", m.CutText("a,b,c", "b"));
        Assert.Equal("a,x,c", m.SwapItem("a,b,c", "b", "x"));
        Assert.Equal("1,2,3", m.SortItem("3,1,2", false));
        Assert.Equal("3,2,1", m.SortItem("3,1,2", true));
        string names = "c,a,b";
        // The ref overload reorders names along with the numbers: 3,1,2 sorts to 1,2,3, so the
        // paired names c,a,b become a,b,c.
        Assert.Equal("1,2,3", m.SortItem("3,1,2", false, ref names));
        Assert.Equal("a,b,c", names);
        int idx = 0;
        Assert.Equal(9, m.FindGreatest("4,9,2", ref idx));
        Assert.Equal(2, idx);
        Assert.Equal(-7, m.FindSmallest("4,-7,2"));
        string shuffled = m.RandomItemInString("1,2,3,4");
        // A shuffle has no fixed result, so sorting it back to 1,2,3,4 checks that it kept each
        // item exactly once.
        Assert.Equal("1,2,3,4", m.SortItem(shuffled, false));
    }

    [Fact]
    public void SwapItemReplacesOnlyTheFirstAndFindSmallestFindsThePositiveMinimum()
    {
        EngineHost.Reset();
        Module m = new GameObject("module").AddComponent<Module>();
        Assert.Equal("x,b,a", m.SwapItem("a,b,a", "a", "x"));
        Assert.Equal(2, m.FindSmallest("4,9,2"));
        int idx = 0;
        Assert.Equal(2, m.FindSmallest("4,2,9", ref idx));
        Assert.Equal(2, idx);
    }
}
