using BlazorModals.Extents;
using Bunit;
using Ishtar.Modals.Abstractions.Interfaces;
using Ishtar.Modals.Base;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace BlazorModals.Tests;

public class ShowInfoTests
{
    [Fact]
    public async Task ShowInfo_ShowsTitleMessageAndButton_AndGivesTrueOnceClicked()
    {
        await using var context = new BunitContext();
        context.Services.RegisterModalServices();
        var host = context.Render<ModalHost>();
        var modals = context.Services.GetRequiredService<IModalService>();

        var result = modals.ShowInfo("Titre", "Le message", "Compris");

        host.WaitForAssertion(() => Assert.Equal("Compris", host.Find("button").TextContent));
        Assert.Contains("Titre", host.Markup);
        Assert.Contains("Le message", host.Markup);
        host.Find("button").Click();

        Assert.True(await result);
        host.WaitForAssertion(() => Assert.DoesNotContain("Le message", host.Markup));
    }
}
