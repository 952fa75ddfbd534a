using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CPVarsTests
{
    [Fact]
    public void SetVarAndGetVarGoByFieldName()
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        CPVars.Instance.SetVar("daytime", 3);
        Assert.Equal(3, CPVars.Instance.GetVar("daytime"));
        CPVars.Instance.SetVar("nothing", 1);
        Assert.Null(CPVars.Instance.GetVar("nothing"));
        Assert.Contains("Warning: Variable nothing not found!", output.ToString());
    }

    [Fact]
    public void SetDefaultsStartsAtMapTenWithOneMuffin()
    {
        CPVars.Instance.item_muffin = 0;
        CPVars.Instance.SetDefaults();
        Assert.Equal(10, CPVars.Instance.map);
        Assert.Equal(1, CPVars.Instance.item_muffin);
    }
}
