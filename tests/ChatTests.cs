/*
 * Drives the chat as a console user would: Load builds the objects and runs 50 frames, and each
 * Type feeds one line and runs 50 more. Program.title, the scene and Time are static, so each
 * scene test starts with Load. The last three tests set up their objects by hand and call them
 * without running frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ChatTests
{
    [Fact]
    public void UserPicksANameChatsAndQuits() {
        Program.Load(NetworkContext.Dev);
        Assert.Null(GameObject.Find("Connecting Bar"));

        // An empty name keeps the button not interactable and the title up, so the next line is
        // still taken as a username.
        Program.Type("");
        Assert.False(Program.title.submitButton.interactable);
        Assert.True(Program.title.gameObject.activeInHierarchy);
        Program.Type("alice");
        Program.Type("hi <b>");
        Program.Type("");
        Program.Type("again");

        Assert.Equal("Welcome, alice.", Program.title.usernameQuestion.text);
        ChatViewController[] entries = GameObject.FindObjectsOfType<ChatViewController>();
        // The typed "<b>" comes back with its "<" wrapped in noparse, so it shows as text, while
        // the name keeps its own bold tags.
        Assert.Equal(new[] { "<b>alice:</b> hi <noparse><</noparse>b>", "<b>alice:</b> again" }, entries.Select(e => e.text.text));
        Assert.Equal(Program.title.user.color, entries[0].userImage.color);
        Assert.Equal("", Program.title.hyperChat.inputField.text);
        UserListController userList = GameObject.FindObjectsOfType<UserListController>()[0];
        Assert.Equal("MEMBERS (1)", userList.userCounter.text);
        Assert.Equal("alice", userList.usernameList.Single().text);

        Application.Quit();
        // Quit sends OnApplicationQuit, whose base NetworkManager version stops the client; the
        // frames after it let the member list update to zero.
        Program.Frames();
        Assert.Equal("MEMBERS (0)", userList.userCounter.text);
        Assert.Empty(userList.usernameList);
        Assert.Null(GameObject.Find("Username Entry(Clone)"));
    }

    [Fact]
    public void ServerReceivesWhatMessagerSends() {
        Program.Load(NetworkContext.Dev);
        Program.Type("alice");
        Player player = GameObject.FindObjectsOfType<Player>().Single();
        User bob = new User { username = "bob" };

        player.LoginUser(bob);
        player.GetComponent<Messager>().SendChatEntry(bob, new ChatEntry("hello", bob));
        Program.Frames();

        Assert.Equal("bob", GameObject.FindObjectsOfType<UserListController>()[0].usernameList.Single().text);
        Assert.Equal("<b>bob:</b> hello", GameObject.FindObjectsOfType<ChatViewController>().Single().text.text);
    }

    [Fact]
    public void EachContextGivesItsAddress() {
        NetworkSettings settings = new GameObject("NetworkSettings", typeof(NetworkSettings)).GetComponent<NetworkSettings>();
        settings.ip = "localhost";
        foreach ((NetworkContext context, string ip) in new[] { (NetworkContext.Dev, "localhost"), (NetworkContext.QA, "203.0.113.10"), (NetworkContext.Prod, "203.0.113.10"), (NetworkContext.Demo, "203.0.113.20") }) {
            settings.context = context;
            settings.Awake();
            Assert.Equal(ip, settings.ip);
        }
    }

    [Theory]
    [InlineData(NetworkContext.Prod, 0)]
    [InlineData(NetworkContext.Dev, 1)]
    public void ClientConnectsOnlyToTheServerHere(NetworkContext context, int players) {
        Program.Load(context);
        Assert.Equal(players, GameObject.FindObjectsOfType<Player>().Length);
    }

    [Fact]
    public void TimerFollowsTime() {
        Time.time = 10;
        // Started at 10 with 2 seconds: at 11 one of two seconds has passed, giving 0.5, and at
        // 12.5 the end at 12 is past.
        Timer timer = new Timer(2);
        Time.time = 11;
        Assert.Equal(0.5f, timer.GetPercentComplete());
        Assert.False(timer.IsFinished());
        Time.time = 12.5f;
        Assert.True(timer.IsFinished());
    }

    [Fact]
    public void FixedTimeCheckInOnceItsSecondsHavePassed() {
        FixedTimeCheckIn checkIn = new FixedTimeCheckIn();
        Assert.False(checkIn.ShouldCheckIn());
        checkIn.lastCheckIn = checkIn.lastCheckIn.AddSeconds(-2);
        Assert.True(checkIn.ShouldCheckIn());
        checkIn.Reset();
        Assert.False(checkIn.ShouldCheckIn());
    }
}
