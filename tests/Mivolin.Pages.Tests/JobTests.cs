using Mivolin.Pages.Components;

namespace Mivolin.Pages.Tests;

/// <summary>
/// One test a job, each through the library's own registration.
/// </summary>
public class JobTests
{
    [Fact]
    public async Task ZendeskFooterWritesKeyAndHonoursSwitch()
    {
        await using var on = PageHost.Build(new() { ["Zendesk:Key"] = "zd-key-1" });
        string html = await PageHost.RenderAsync<ZDFooter>(on.Services);
        Assert.Contains("https://static.zdassets.com/ekr/snippet.js?key=zd-key-1", html);

        await using var off = PageHost.Build(new() { ["Zendesk:Key"] = "zd-key-1", ["Zendesk:AllowZD"] = "false" });
        Assert.Equal(string.Empty, (await PageHost.RenderAsync<ZDFooter>(off.Services)).Trim());
    }
}
