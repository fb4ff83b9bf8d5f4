/*
 * Boots the game and checks that it lands on the main menu under menu music, then that the buttons
 * switch to the modes menu and back.
 */
using Xunit;

public class BootTests
{
	[Fact]
	public void BootsToMainMenuAndModesAndBack()
	{
		Game game = new Game().Run("wait 4");
		Assert.Equal(GAME_STATE.MENU_MAIN, GameManager.Instance.CurrentState);
		Assert.True(game.Printed("music: musicOnMenu"));
		game.Run("press changeSceneToMenuModes", "wait 1");
		Assert.Equal(GAME_STATE.MENU_MODES, GameManager.Instance.CurrentState);
		game.Run("press changeSceneToMenuMain", "wait 1");
		Assert.Equal(GAME_STATE.MENU_MAIN, GameManager.Instance.CurrentState);
	}
}
