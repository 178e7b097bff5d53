using System.Linq;
using Pathfinding;
using UnityEngine;
using Xunit;

public class EnemyTests
{
    private static Vector3 At(float x, float y)
    {
        return new Vector3(x, y, 0.0f);
    }

    [Fact]
    public void BiggerDwarfStunsTheCatUntilItRecovers()
    {
        GameObject player = Round.Start();
        Engine.Sounds.Clear();
        Round.Touch(GameObject.Find("BigDwarf"));
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, body.constraints);
        Assert.Equal(new[] { "CatHurt-sub" }, Engine.Sounds);
        Assert.NotNull(GameObject.Find("StunnedFace"));
        Assert.True(GameObject.Find("Sprite").GetComponent<Animator>().GetBool("Stunned"));
        Assert.All(player.GetComponentsInChildren<SpriteRenderer>(), r => Assert.Equal(0.5f, r.color.a));
        Vector3 camera = Camera.main.transform.position;
        Assert.False(camera.x == player.transform.position.x && camera.y == player.transform.position.y);
        Engine.Sounds.Clear();
        player.transform.position = At(-20.0f, 20.0f);
        Game.Wait(0.1f);
        Round.Touch(GameObject.Find("BigDwarf"));
        Assert.Empty(Engine.Sounds);

        Game.Wait(1.0f);
        Assert.Equal(RigidbodyConstraints2D.FreezeRotation, body.constraints);
        Assert.Null(GameObject.Find("StunnedFace"));
        Assert.Equal(1.0f, player.GetComponentInChildren<SpriteRenderer>().color.a);
        Input.SetTouch(TouchPhase.Stationary, Vector2.zero);
        Game.Wait(0.1f);
        Assert.True(body.velocity.magnitude > 5.0f);
    }

    [Fact]
    public void DwarvesWaitForTheCatThenFleeOrChaseAndEscape()
    {
        GameObject player = Round.Start();
        GameObject dwarf = GameObject.Find("DwarvesWest").transform.GetChild(0).gameObject;
        GameObject bigDwarf = GameObject.Find("BigDwarf");
        Game.Wait(0.5f);
        Assert.Equal(-6.0f, dwarf.transform.position.x);
        Assert.False(dwarf.GetComponent<AIPath>().enabled);
        Assert.True(dwarf.GetComponentInChildren<DwarfAnimation>().angryMark.activeSelf);

        player.transform.position = At(-4.0f, 0.0f);
        Game.Wait(0.5f);
        Assert.True(dwarf.transform.position.x < -6.5f);
        Assert.Equal(-14.0f, dwarf.GetComponent<AIDestinationSetter>().target.position.x);
        Assert.True(dwarf.GetComponentInChildren<Animator>().GetBool("Walking"));
        Assert.False(dwarf.GetComponentInChildren<Animator>().GetBool("Afraid"));
        player.transform.position = At(6.0f, -3.0f);
        Game.Wait(0.5f);
        Assert.Equal(player.transform, bigDwarf.GetComponent<AIDestinationSetter>().target);
        Assert.True(bigDwarf.transform.position.y > -5.0f);

        dwarf.transform.position = At(-14.0f, 0.0f);
        Game.Wait(0.1f);
        Assert.True(dwarf == null);
        Assert.Equal("7", Play.Text("DwarfCount"));
        Play.Find<GameManager>("GameManager").m_perfectDwarfCount = 1;
        Game.Wait(0.1f);
        Assert.Equal("Dwarves Eaten: 0", Play.Text("DwarvesEatenDisplay"));
    }

    [Fact]
    public void SpawnedDwarvesHeadForTheNearestEscapePointAndYarnStunsBigOnes()
    {
        Play.Start("Level2");
        DwarfSpawnController spawner = Object.FindObjectOfType<DwarfSpawnController>();
        AIDestinationSetter[] spawned = Object.FindObjectsOfType<AIDestinationSetter>().Where(d => d.name == "Dwarf(Clone)").ToArray();
        Vector3 zone = GameObject.Find("SpawnZone").transform.position;
        Assert.Equal(new[] { zone + At(0.0f, 1.0f), zone + At(-1.0f, 0.0f), zone + At(1.0f, 0.0f) }, spawned.Select(d => d.transform.position));
        Game.Wait(3.1f);
        Assert.All(spawned, d => Assert.Equal("EscapePoint", d.target.tag));
        Game.Wait(spawner.m_secondsBetweenSpawns - 0.6f);
        int count = Object.FindObjectsOfType<AIDestinationSetter>().Count(d => d.name == "Dwarf(Clone)");
        Game.Wait(1.0f);
        Assert.Equal(count + 3, Object.FindObjectsOfType<AIDestinationSetter>().Count(d => d.name == "Dwarf(Clone)"));

        EnemyAI enemyAI = Object.FindObjectOfType<EnemyAI>();
        GameObject yarnBall = new GameObject("YarnBall") { tag = "YarnBall" };
        yarnBall.AddComponent<CircleCollider2D>().isTrigger = true;
        yarnBall.transform.position = enemyAI.transform.position;
        Game.Wait(0.1f);
        Assert.True((float)typeof(EnemyAI).GetField("m_curStunTime", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(enemyAI) > 0.0f);
    }

    [Fact]
    public void TrapsSlowAndStunDwarves()
    {
        Round.Start();
        GameObject dwarf = GameObject.Find("DwarvesWest").transform.GetChild(0).gameObject;
        AIPath path = dwarf.GetComponent<AIPath>();
        dwarf.transform.position = GameObject.Find("SlowTrap").transform.position;
        Game.Wait(0.1f);
        Assert.Equal(1.0f, path.maxSpeed);
        Assert.True(dwarf.GetComponentInChildren<Animator>().GetBool("Slowed"));
        dwarf.transform.position = At(-3.0f, -5.0f);
        Game.Wait(0.1f);
        Assert.Equal(dwarf.transform.position, GameObject.Find("SlowEffect(Clone)").transform.position);
        Assert.Equal(2.0f, path.maxSpeed);
        GameObject secondTrap = new GameObject("SlowTrap") { tag = "SlowTrap" };
        secondTrap.AddComponent<BoxCollider2D>().isTrigger = true;
        dwarf.transform.position = secondTrap.transform.position = GameObject.Find("SlowTrap").transform.position;
        Game.Wait(0.1f);
        dwarf.transform.position = At(-3.0f, -5.0f);
        Game.Wait(0.1f);
        Assert.Equal(2.0f, path.maxSpeed);

        dwarf.transform.position = GameObject.Find("StunTrap").transform.position;
        Game.Wait(0.1f);
        Assert.Equal(0.0f, path.maxSpeed);
        Assert.True(dwarf.GetComponentInChildren<Animator>().GetBool("Frozen"));
        Assert.NotNull(GameObject.Find("StunnedEffect(Clone)"));
        dwarf.transform.position = At(-3.0f, 5.0f);
        Game.Wait(0.1f);
        dwarf.transform.position = GameObject.Find("StunTrap").transform.position;
        Game.Wait(2.5f);
        Assert.Equal(2.0f, path.maxSpeed);
        Assert.False(dwarf.GetComponentInChildren<Animator>().GetBool("Frozen"));
    }

    [Fact]
    public void TrebuchetFiresAtACatInSightAndBreaksWhenEaten()
    {
        GameObject player = Round.Start();
        player.transform.position = At(9.0f, 4.0f);
        Game.Wait(0.5f);
        Assert.Null(GameObject.Find("Boulder(Clone)"));
        GameObject wall = new GameObject("Wall");
        wall.AddComponent<BoxCollider2D>();
        wall.transform.position = At(5.0f, 4.0f);
        player.transform.position = At(3.0f, 4.0f);
        Game.Wait(0.5f);
        Assert.Null(GameObject.Find("Boulder(Clone)"));

        Object.Destroy(wall);
        Engine.Sounds.Clear();
        Game.Wait(0.1f);
        GameObject boulder = GameObject.Find("Boulder(Clone)");
        Assert.True(boulder.GetComponent<Rigidbody2D>().velocity.x < -10.0f);
        Game.Wait(0.3f);
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, player.GetComponent<Rigidbody2D>().constraints);
        Assert.Equal(new[] { "CatHurt-sub" }, Engine.Sounds);
        Game.Wait(1.0f);
        Assert.Single(Object.FindObjectsOfType<BoulderController>());
        Game.Wait(1.0f);
        Assert.Equal(2, Object.FindObjectsOfType<BoulderController>().Length);
        Assert.True(boulder.GetComponentInChildren<CircleCollider2D>().enabled);
        Game.Wait(0.5f);
        Assert.False(boulder.GetComponentInChildren<CircleCollider2D>().enabled);
        Game.Wait(0.3f);
        Assert.True(boulder == null);

        player.GetComponent<SizeCategoryComponent>().currentSizeCategory = SizeCategory.Medium;
        Engine.Sounds.Clear();
        GameObject trebuchet = GameObject.Find("Trebuchet");
        player.transform.position = trebuchet.transform.position;
        while (trebuchet != null)
        {
            Engine.Frame();
        }
        player.transform.position = At(-20.0f, 20.0f);
        Engine.Frame();
        Assert.Equal("0", Play.Text("TrebuchetCount"));
        Assert.Equal("11", Play.Text("DwarfCount"));
        Assert.Equal(3, Object.FindObjectsOfType<EnemyController>().Count(e => e.name == "Dwarf(Clone)" && e.timeBonus == 0.5f));
        Assert.Contains("TrebuchetBreak", Engine.Sounds);
        Assert.NotNull(GameObject.Find("TrebuchetDeathEffect(Clone)"));
        Game.Wait(3.0f);
        Assert.Null(GameObject.Find("TrebuchetDeathEffect(Clone)"));
    }

    [Fact]
    public void CameraAndCatSpriteFollowTheCat()
    {
        GameObject player = Round.Start();
        GameObject sprite = GameObject.Find("Sprite");
        Animator animator = sprite.GetComponent<Animator>();
        Input.SetTouch(TouchPhase.Stationary, Vector2.zero);
        Game.Wait(0.2f);
        Assert.Equal(player.transform.position.x, Camera.main.transform.position.x);
        Assert.True(animator.GetBool("Walking"));
        Assert.True(animator.GetFloat("Speed") > 5.0f);
        Assert.True(sprite.GetComponent<SpriteRenderer>().flipX);
        Input.SetTouch(TouchPhase.Stationary, new Vector2(Camera.ScreenWidth, 0.0f));
        Game.Wait(0.2f);
        Assert.False(sprite.GetComponent<SpriteRenderer>().flipX);
        Input.SetTouch(TouchPhase.Ended, Vector2.zero);
        Game.Wait(3.0f);
        Assert.False(animator.GetBool("Walking"));
        Round.Touch(GameObject.Find("DwarvesSouth").transform.GetChild(0).gameObject);
        Assert.NotNull(GameObject.Find("IdleEatFace"));
        Assert.Null(GameObject.Find("WalkEatFace"));
    }
}
