/*
 * Runs one scripted battle round. Start fills both parties with fixed actors and skills, then the
 * Battle coroutine shows a start message, gathers each player actor's command through the shared
 * select window, sorts every actor by speed and applies plain attacks. Each UI step sets up a
 * window, yields Sleep2 until isFocus turns false, and only then reads selectedIndex, so the steps
 * run strictly one after another. Commands and targets are stored on each actor's Battler and read
 * back in Attack.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using Status;

public class MenuBattle : BuMonoBehaviour
{
    public UIController ui;
    /// <summary>
    /// Attack picks the opposing side by checking membership in player.
    /// </summary>
    Party player = new Party();
    Party enemy = new Party();

    /// <summary>
    /// Every skill of every player actor, filled by Init and listed by PlayerSkillCommand.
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

        // Actor ids and skill ids are keys into the CSV rows loaded by Database.
        Actor p = new Actor(3);
        p.skill.Add(1);
        p.skill.Add(4);

        player.Add(p);

        p = new Actor(4);
        p.skill.Add(1);
        p.skill.Add(2);
        p.skill.Add(3);

        player.Add(p);

        p = new Actor(1);
        p.skill.Add(1);
        enemy.Add(p);

        p = new Actor(2);
        p.skill.Add(1);
        enemy.Add(p);

        // Started by name, so StopCoroutine with the same string can stop it.
        StartCoroutine("Battle");
    }

    IEnumerator Battle()
    {
        yield return null;

        ui.message.Setup("ばとるかいし");
        // Blocks until the message window gives up focus.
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
        Actor pl = player[index];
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

        int idx = ui.select.selectedIndex;
        // Only option 0 sets the command; after skill, item or escape the Battler keeps its
        // previous command (attack on target 0 by default), so Attack still treats that actor as
        // attacking.
        switch (idx)
        {
            case 0:
                pl.battler.SetCommand(BattleCommandType.attack);
                yield return TargetEnemyCommand(pl);
                break;
            case 1:
                yield return PlayerSkillCommand();
                break;
            case 2:
            case 3:
                break;
        }       
        yield return null;

        // Recurses for the next member; with 2 players it runs for index 0 and 1, then stops at 2.
        index++;
        if (index < player.Count)
        {
            yield return PlayerCommand(index);
        }
    }

    // プレイヤーのターゲット（敵）コマンド
    IEnumerator TargetEnemyCommand(Actor p)
    {
        // Enemies are listed in party order, so selectedIndex is directly the party index stored
        // as commandTarget.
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
        // Labels follow battleSkill's order: member by member, then each member's skills.
        string[] cmd = new string[battleSkill.Count];
        for (int i = 0; i < battleSkill.Count; i++)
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
        foreach (Actor a in player.actor) {
            sortedActor.Add(a);
        }
        foreach (Actor a in enemy.actor) {
            sortedActor.Add(a);
        }
        // Sorts by descending speed, since b - a is positive when b is faster; List.Sort is not
        // stable, so equal speeds can come out in any order.
        sortedActor.Sort((Actor a, Actor b) => b.battler.speed - a.battler.speed);
    }

    IEnumerator Attack()
    {
        foreach (Status.Actor p in sortedActor) {
            // Only actors holding an attack command act.
            if (p.battler.battleCommand.commandType != BattleCommandType.attack) continue;
            // 相手側のパーティの commandTarget 番目を攻撃する
            Actor t = (player.actor.Contains(p) ? enemy : player)[p.battler.battleCommand.commandTarget];
            // Damage is attack minus defence, with a floor of 1; e.g. Atk 12 against Def 15 still
            // deals 1.
            int dmg = Mathf.Max(p.parameter.Atk() - t.parameter.Def(), 1);
            // AddHP clamps to 0..hpMax, so HP never drops below 0.
            t.parameter.AddHP(-dmg);
            Debug.Log("attack:" + p.Name() + " -> " + t.Name() + "  damage:" + dmg + "  hp:" + t.parameter.hp);
        }

        yield return null;
    }

    void Update()
    {

    }
}
