/*
 * Runs a scripted battle round. Start builds fixed player and enemy parties, and the Battle
 * coroutine moves through a start message, per-actor command and target selection, and a speed
 * sort. Each UI step waits on Sleep2 until its window loses focus before it reads the choice.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using Status;

public class MenuBattle1 : BuMonoBehaviour
{
    public UIController ui;
    Party player = new Party();
    Party enemy = new Party();

    /// <summary>
    /// Filled from every player member's skills in Init.
    /// </summary>
    List<BattleSkillEntity> battleSkill = new List<BattleSkillEntity>();
    List<Actor> sortedActor = new List<Actor>();

    void Start()
    {
        Test();
    }

    void Test()
    {
        player.Clear();
        enemy.Clear();

        // Ids index Database's CSV rows, so Database.Awake must run before Start.
        Actor member = new Actor(3);
        member.skill.Add(1);
        member.skill.Add(4);
        player.Add(member);

        member = new Actor(4);
        member.skill.Add(1);
        member.skill.Add(2);
        member.skill.Add(3);
        player.Add(member);

        member = new Actor(1);
        member.skill.Add(1);
        enemy.Add(member);

        member = new Actor(2);
        member.skill.Add(1);
        enemy.Add(member);

        // Started by name, so the string can also be used to stop it.
        StartCoroutine("Battle");
    }

    IEnumerator Battle()
    {
        yield return null;

        ui.message.Setup("ばとるかいし");
        // Waits until the message window releases focus.
        while (ui.message.isFocus)
        {
            yield return Sleep2();
        }

        // バトル初期化
        yield return Init();

        // プレイヤーコマンド
        yield return PlayerCommand(0);

        // 敵の行動決定
        EnemyCommand();

        // すばやさでソートする
        SortActor();

        // ログ表示
        player.Logger();

        // 実行処理
        yield return Attack();
    }

    IEnumerator Init()
    {
        battleSkill = player.BattleSkill();
        yield return null;
    }

    // プレイヤーコマンド
    IEnumerator PlayerCommand(int index)
    {
        // コマンドウィンドウのセットアップ
        Actor current = player[index];
        string[] cmd = {
            "たたかう",
            "スキル",
            "アイテム",
            "逃げる"
        };
        this.ui.select.Setup(cmd, 0, 0, true);
        while (ui.select.isFocus)
        {
            yield return Sleep2();
        }

        // Menu order is attack, skill, item, escape; only attack changes the Battler, so the other
        // choices leave its previous command in place (attack on target 0 by default).
        int selected = ui.select.selectedIndex;
        if (selected == 0)
        {
            current.battler.SetCommand(BattleCommandType.attack);
            yield return TargetEnemyCommand(current);
        }
        else if (selected == 1)
        {
            yield return PlayerSkillCommand();
        }
        yield return null;

        // Recurses through the party by index until it reaches player.Count.
        index++;
        if (index < player.Count)
        {
            yield return PlayerCommand(index);
        }
    }

    // プレイヤーのターゲット（敵）コマンド
    IEnumerator TargetEnemyCommand(Actor p)
    {
        // The names keep party order, so the chosen index is the target's position in enemy.
        string[] cmd = enemy.NameList();
        this.ui.select.Setup(cmd, 0, 0, true);
        while (ui.select.isFocus)
        {
            yield return Sleep2();
        }
        p.battler.SetTarget(this.ui.select.selectedIndex);
        Debug.Log("target:" + ui.select.selectedIndex);
        yield return null;
    }

    IEnumerator TargetPlayerCommand(Actor p)
    {
        yield return null;
    }

    IEnumerator PlayerSkillCommand()
    {
        string[] cmd = new string[battleSkill.Count];
        // cmd.Length equals battleSkill.Count, so each label sits at its skill's index.
        for (int i = 0; i < cmd.Length; i++)
        {
            cmd[i] = battleSkill[i].Label();
        }
        this.ui.select.Setup(cmd, 0, 0, true);
        while (ui.select.isFocus)
        {
            yield return Sleep2();
        }
        yield return null;
    }

    // 敵の行動決定
    void EnemyCommand()
    {
    }

    void SortActor()
    {
        sortedActor.Clear();
        foreach (Actor member in player.actor) {
            sortedActor.Add(member);
        }
        foreach (Actor member in enemy.actor) {
            sortedActor.Add(member);
        }
        // Sorts by descending speed; ties may come out in any order because List.Sort is not
        // stable.
        sortedActor.Sort((Actor x, Actor y) => y.battler.speed - x.battler.speed);
    }

    IEnumerator Attack()
    {
        foreach (Actor member in sortedActor) {
        }

        yield return null;
    }

    void Update()
    {

    }
}
