using UnityEngine;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void J1_WalksRunsWhereTheFloorAllowsTiresAndFaces()
    {
        Scene.Reset();
        PlayerController james = Scene.James();
        GameObject floor = Scene.Make("Floor");
        floor.tag = "Floor";
        floor.With<FloorScript>(("footStepSounds", new System.Collections.Generic.List<AudioClip> { Scene.Clip("step1"), Scene.Clip("step2") }), ("canRun", false));
        GameObject sprite = james.transform.GetChild(0).gameObject;
        sprite.Enter(floor);

        Input.SetAxis("Horizontal", 1);
        Engine.Run(1);
        Assert.Equal(4f, james.rb.velocity.x, 3);
        Assert.True(james.transform.position.x > 3);
        sprite.GetComponent<GroundCheck>().PlayFootstepsSFX();
        Assert.True(Scene.Playing("step2"));

        Input.SetKey(KeyCode.LeftShift, true);
        Engine.Step();
        Assert.Equal(4f, james.rb.velocity.x, 3);
        floor.GetComponent<FloorScript>().canRun = true;
        sprite.Enter(floor);
        Engine.Step();
        Assert.Equal(10f, james.rb.velocity.x, 3);

        Input.SetAxis("Horizontal", -1);
        Engine.Run(0.2f);
        Assert.Equal(-1f, sprite.transform.localScale.x);
        Engine.Run(8);
        Assert.True(james.isTired);
        Assert.False(james.canMove);
        Assert.Equal(0f, james.rb.velocity.x);

        james.isLimping = true;
        james.canMove = true;
        Input.SetKey(KeyCode.LeftShift, false);
        Engine.Step();
        Assert.Equal(-2f, james.rb.velocity.x, 3);
    }
}
