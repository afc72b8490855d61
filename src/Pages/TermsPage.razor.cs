/*
 * Renders the static Terms of Service page at "/tos" by writing Blazor's render tree directly. The
 * outer PageContainer gets a title and one MudPaper as its child content. The paper holds a fixed
 * sequence of MudText blocks: an h5 title, then h6 headings each followed by one or more body2
 * paragraphs. Each nested level is a RenderFragment lambda that runs against its own builder, so
 * every OpenComponent and its parameters, content and CloseComponent stay inside the lambda that
 * opened them. The only runtime value is the site's base URI from the injected NavigationManager,
 * which goes into the first numbered section.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using SCMM.Shared.Data.Models;
using SCMM.Web.Client.Shared.Components;
using SCMM.Web.Client.Shared.Layout;
using SCMM.Web.Data.Models;

namespace SCMM.Web.Client.Pages
{
    /// <summary>
    /// The route template has no parameters, so the page has no route values to read and always
    /// renders the same text apart from the base URI.
    /// </summary>
    [Route("/tos")]
    public class TermsPage : ComponentBase
    {
        /// <summary>
        /// Filled by dependency injection before the first render; BuildRenderTree reads only its
        /// BaseUri, inside the "1. Terms" paragraph.
        /// </summary>
        [Inject]
        private NavigationManager NavigationManager { get; set; }

        /// <summary>
        /// Builds the whole page on each render with no conditionals or loops, so every render
        /// produces the same frames in the same order. Each integer passed to the builder is a
        /// sequence number that Blazor's diffing matches between renders, so the numbers are
        /// literal constants that rise in source order. When inserting a block, give it new numbers
        /// in that order rather than computing them at runtime, or updates become less efficient.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Opens the layout wrapper; the matching CloseComponent is the last call in the
            // method, and every frame added before it becomes PageContainer's parameters or
            // content.
            builder.OpenComponent<PageContainer>(0);
            // Component parameters must be added straight after OpenComponent and before any
            // content frame; RenderTreeBuilder throws InvalidOperationException if an attribute
            // follows child content.
            builder.AddComponentParameter(1, "Title", "SCMM - Terms of Service");
            // The cast gives the lambda its RenderFragment type, so its parameter is a
            // RenderTreeBuilder. PageContainer decides when and whether to invoke this fragment,
            // and sequence numbers inside it continue from the outer ones.
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(pageContent =>
            {
                // A single outlined MudPaper holds every section; "pa-4" is a CSS class string
                // passed through the Class parameter to add padding on all sides.
                pageContent.OpenComponent<MudPaper>(3);
                pageContent.AddComponentParameter(4, "Outlined", true);
                pageContent.AddComponentParameter(5, "Class", "pa-4");
                // Everything from the title down to the governing-law paragraph lives in this one
                // fragment, so new sections must be added here, before the paper's CloseComponent.
                pageContent.AddAttribute(6, "ChildContent", (RenderFragment)(paper =>
                {
                    // The page title uses h5, one level above the h6 section headings, so it
                    // stands out from the numbered sections below.
                    paper.OpenComponent<MudText>(7);
                    paper.AddComponentParameter(8, "Typo", Typo.h5);
                    paper.AddComponentParameter(9, "Color", Color.Default);
                    paper.AddComponentParameter(10, "GutterBottom", true);
                    // The text itself is passed as ChildContent rather than a string parameter, so
                    // the heading text is written through a nested builder.
                    paper.AddAttribute(11, "ChildContent", (RenderFragment)(text =>
                    {
                        // AddContent writes a text node that Blazor HTML-encodes, so characters
                        // such as '<' or '&' in the string would appear literally.
                        text.AddContent(12, "Terms and Conditions of Use");
                    }));
                    // Closes the MudText opened above; each OpenComponent in this fragment is
                    // paired with exactly one CloseComponent before the next block opens.
                    paper.CloseComponent();
                    // Adds only whitespace between the title and the next heading; it creates no
                    // component, and removing it changes no parameter.
                    paper.AddMarkupContent(13, "\r\n        \r\n        ");

                    paper.OpenComponent<MudText>(14);
                    paper.AddComponentParameter(15, "Typo", Typo.h6);
                    paper.AddComponentParameter(16, "Color", Color.Default);
                    paper.AddAttribute(17, "ChildContent", (RenderFragment)(text =>
                    {
                        text.AddContent(18, "TL;DR;");
                    }));
                    paper.CloseComponent();
                    paper.AddMarkupContent(19, "\r\n        ");

                    // Summary paragraphs use body2 in the Secondary colour, while headings use the
                    // Default colour; later sections follow the same pairing.
                    paper.OpenComponent<MudText>(20);
                    paper.AddComponentParameter(21, "Typo", Typo.body2);
                    paper.AddComponentParameter(22, "Color", Color.Secondary);
                    paper.AddComponentParameter(23, "GutterBottom", true);
                    paper.AddAttribute(24, "ChildContent", (RenderFragment)(text =>
                    {
                        // AddMarkupContent inserts the string as raw HTML without encoding, so the
                        // list tags are rendered as elements. The "fa-ul" and "fa-li" classes put
                        // the dash in each span in the bullet position, provided those styles are
                        // loaded. Any '<' or '&' added to this text would be parsed as markup.
                        text.AddMarkupContent(25, "<ul class=\"fa-ul\"><li><span class=\"fa-li\">-</span>You are responsible for your own financial decisions and should do your own research before acting on information provided by SCMM;</li>\r\n                <li><span class=\"fa-li\">-</span>You cannot use SCMM data or materials for commerical purposes <i>(unless you have explicit permission to do so from the SCMM author)</i>;</li>\r\n                <li><span class=\"fa-li\">-</span>SCMM is not responsible for any external content linked on the website;</li>\r\n                <li><span class=\"fa-li\">-</span>Don't spam or abuse the SCMM APIs;</li></ul>");
                    }));
                    paper.CloseComponent();
                    paper.AddMarkupContent(26, "\r\n\r\n        ");

                    paper.OpenComponent<MudText>(27);
                    paper.AddComponentParameter(28, "Typo", Typo.h6);
                    paper.AddComponentParameter(29, "Color", Color.Default);
                    paper.AddComponentParameter(30, "GutterBottom", true);
                    paper.AddAttribute(31, "ChildContent", (RenderFragment)(text =>
                    {
                        text.AddContent(32, "1. Terms");
                    }));
                    paper.CloseComponent();
                    paper.AddMarkupContent(33, "\r\n        ");

                    // Opens the first numbered section's body, the only paragraph whose text is
                    // assembled from several pieces.
                    paper.OpenComponent<MudText>(34);
                    paper.AddComponentParameter(35, "Typo", Typo.body2);
                    paper.AddComponentParameter(36, "Color", Color.Secondary);
                    paper.AddComponentParameter(37, "GutterBottom", true);
                    paper.AddAttribute(38, "ChildContent", (RenderFragment)(text =>
                    {
                        text.AddContent(39, "By accessing this website, accessible from ");
                        // NavigationManager.BaseUri is the absolute base address the app runs
                        // under, ending with a slash, so the sentence shows whichever host served
                        // the page. The three AddContent calls form one paragraph with no added
                        // spaces, so the literal text around the URI carries its own spacing.
                        text.AddContent(40, NavigationManager.BaseUri);
                        text.AddContent(41, ", you are agreeing to be bound by these Terms and Conditions of Use and agree that you are responsible for the agreement with any applicable local laws. If you disagree with any of these terms, you are prohibited from accessing this site. The materials contained in this website are protected by copyright and trade mark law.");
                    }));
                    paper.CloseComponent();
                    paper.AddMarkupContent(42, "\r\n    \r\n        ");

                    paper.OpenComponent<MudText>(43);
                    paper.AddComponentParameter(44, "Typo", Typo.h6);
                    paper.AddComponentParameter(45, "Color", Color.Default);
                    paper.AddComponentParameter(46, "GutterBottom", true);
                    paper.AddAttribute(47, "ChildContent", (RenderFragment)(text =>
                    {
                        text.AddContent(48, "2. Use License");
                    }));
                    paper.CloseComponent();
                    paper.AddMarkupContent(49, "\r\n        ");

                    // This paragraph ends with a colon and leads into the list rendered by the
                    // next MudText, so the two blocks must stay adjacent and in this order.
                    paper.OpenComponent<MudText>(50);
                    paper.AddComponentParameter(51, "Typo", Typo.body2);
                    paper.AddComponentParameter(52, "Color", Color.Secondary);
                    paper.AddComponentParameter(53, "GutterBottom", true);
                    paper.AddAttribute(54, "ChildContent", (RenderFragment)(text =>
                    {
                        text.AddContent(55, "Permission is granted to temporarily download one copy of the materials on SCMM's website for personal, non-commercial transitory viewing only. This is the grant of a license, not a transfer of title, and under this license you may not:");
                    }));
                    paper.CloseComponent();
                    paper.AddMarkupContent(56, "\r\n        ");

                    paper.OpenComponent<MudText>(57);
                    paper.AddComponentParameter(58, "Typo", Typo.body2);
                    paper.AddComponentParameter(59, "Color", Color.Secondary);
                    paper.AddComponentParameter(60, "GutterBottom", true);
                    paper.AddAttribute(61, "ChildContent", (RenderFragment)(text =>
                    {
                        // Raw markup again, with the inner quotes escaped as \" in the C# string;
                        // the same dash-bullet classes as the summary list are reused.
                        text.AddMarkupContent(62, "<ul class=\"fa-ul\"><li><span class=\"fa-li\">-</span>modify or copy the materials;</li>\r\n                <li><span class=\"fa-li\">-</span>use the materials for any commercial purpose <i>(unless you have explicit permission to do so from the SCMM author)</i>;</li>\r\n                <li><span class=\"fa-li\">-</span>attempt to reverse engineer any software contained within the SCMM system;</li>\r\n                <li><span class=\"fa-li\">-</span>attempt to exploit vulnerabilities or circumvent security controls within the SCMM system;</li>\r\n                <li><span class=\"fa-li\">-</span>remove any copyright or other proprietary notations from the materials; or</li>\r\n                <li><span class=\"fa-li\">-</span>transferring the materials to another person or \"mirror\" the materials on any other server.</li></ul>");
                    }));
                    paper.CloseComponent();
                    paper.AddMarkupContent(63, "\r\n        ");

                    paper.OpenComponent<MudText>(64);
                    paper.AddComponentParameter(65, "Typo", Typo.body2);
                    paper.AddComponentParameter(66, "Color", Color.Secondary);
                    paper.AddComponentParameter(67, "GutterBottom", true);
                    paper.AddAttribute(68, "ChildContent", (RenderFragment)(text =>
                    {
                        // Closes the licence section. Its plain AddContent call means any markup
                        // typed into this string would be shown as text, not rendered.
                        text.AddContent(69, "This will let SCMM to terminate upon violations of any of these restrictions. Upon termination, your viewing right will also be terminated and you should destroy any downloaded materials in your possession whether it is printed or electronic format.");
                    }));
                    paper.CloseComponent();
                    paper.AddMarkupContent(70, "\r\n    \r\n        ");

                    paper.OpenComponent<MudText>(71);
                    paper.AddComponentParameter(72, "Typo", Typo.h6);
                    paper.AddComponentParameter(73, "Color", Color.Default);
                    paper.AddComponentParameter(74, "GutterBottom", true);
                    paper.AddAttribute(75, "ChildContent", (RenderFragment)(text =>
                    {
                        text.AddContent(76, "3. Disclaimer");
                    }));
                    paper.CloseComponent();
                    paper.AddMarkupContent(77, "\r\n        ");

                    paper.OpenComponent<MudText>(78);
                    paper.AddComponentParameter(79, "Typo", Typo.body2);
                    paper.AddComponentParameter(80, "Color", Color.Secondary);
                    paper.AddComponentParameter(81, "GutterBottom", true);
                    paper.AddAttribute(82, "ChildContent", (RenderFragment)(text =>
                    {
                        // Although this prose has no tags, it goes through AddMarkupContent, so it
                        // is inserted as raw HTML. The typographic apostrophe and the escaped
                        // quotes therefore reach the browser unchanged. Switching it to AddContent
                        // would encode the text, and for this string the visible result would be
                        // the same.
                        text.AddMarkupContent(83, "All the materials on SCMM’s website are provided \"as is\". SCMM makes no warranties, may it be expressed or implied, therefore negates all other warranties. Furthermore, SCMM does not make any representations concerning the accuracy or reliability of the use of the materials on its website or otherwise relating to such materials or any sites linked to this website.");
                    }));
                    paper.CloseComponent();
                    paper.AddMarkupContent(84, "\r\n    \r\n        ");

                    paper.OpenComponent<MudText>(85);
                    paper.AddComponentParameter(86, "Typo", Typo.h6);
                    paper.AddComponentParameter(87, "Color", Color.Default);
                    paper.AddComponentParameter(88, "GutterBottom", true);
                    paper.AddAttribute(89, "ChildContent", (RenderFragment)(text =>
                    {
                        text.AddContent(90, "4. Limitations");
                    }));
                    paper.CloseComponent();
                    paper.AddMarkupContent(91, "\r\n        ");

                    paper.OpenComponent<MudText>(92);
                    paper.AddComponentParameter(93, "Typo", Typo.body2);
                    paper.AddComponentParameter(94, "Color", Color.Secondary);
                    paper.AddComponentParameter(95, "GutterBottom", true);
                    paper.AddAttribute(96, "ChildContent", (RenderFragment)(text =>
                    {
                        // Same raw-markup insertion as the disclaimer paragraph above; the
                        // parentheses and curly apostrophe need no escaping in HTML.
                        text.AddMarkupContent(97, "SCMM will not be hold accountable for any damages (including loss of funds) that will arise with the use or inability to use the materials on SCMM’s website, even if SCMM or an authorize representative of this website has been notified, orally or written, of the possibility of such damage. Some jurisdiction does not allow limitations on implied warranties or limitations of liability for incidental damages, these limitations may not apply to you.");
                    }));
                    paper.CloseComponent();
                    paper.AddMarkupContent(98, "\r\n    \r\n        ");

                    paper.OpenComponent<MudText>(99);
                    paper.AddComponentParameter(100, "Typo", Typo.h6);
                    paper.AddComponentParameter(101, "Color", Color.Default);
                    paper.AddComponentParameter(102, "GutterBottom", true);
                    paper.AddAttribute(103, "ChildContent", (RenderFragment)(text =>
                    {
                        text.AddContent(104, "5. Revisions and Errata");
                    }));
                    paper.CloseComponent();
                    paper.AddMarkupContent(105, "\r\n        ");

                    paper.OpenComponent<MudText>(106);
                    paper.AddComponentParameter(107, "Typo", Typo.body2);
                    paper.AddComponentParameter(108, "Color", Color.Secondary);
                    paper.AddComponentParameter(109, "GutterBottom", true);
                    paper.AddAttribute(110, "ChildContent", (RenderFragment)(text =>
                    {
                        // Fifth section body, again inserted as raw markup; it closes the block of
                        // sections that use AddMarkupContent for plain text.
                        text.AddMarkupContent(111, "The materials appearing on SCMM’s website may include technical, typographical, or photographic errors. SCMM will not promise that any of the materials in this website are accurate, complete, or current. SCMM may change the materials contained on its website at any time without notice. SCMM does not make any commitment to update the materials.");
                    }));
                    paper.CloseComponent();
                    paper.AddMarkupContent(112, "\r\n    \r\n        ");

                    paper.OpenComponent<MudText>(113);
                    paper.AddComponentParameter(114, "Typo", Typo.h6);
                    paper.AddComponentParameter(115, "Color", Color.Default);
                    paper.AddComponentParameter(116, "GutterBottom", true);
                    paper.AddAttribute(117, "ChildContent", (RenderFragment)(text =>
                    {
                        text.AddContent(118, "6. Links");
                    }));
                    paper.CloseComponent();
                    paper.AddMarkupContent(119, "\r\n        ");

                    paper.OpenComponent<MudText>(120);
                    paper.AddComponentParameter(121, "Typo", Typo.body2);
                    paper.AddComponentParameter(122, "Color", Color.Secondary);
                    paper.AddComponentParameter(123, "GutterBottom", true);
                    paper.AddAttribute(124, "ChildContent", (RenderFragment)(text =>
                    {
                        // Sixth section body, the last one built with AddMarkupContent before the
                        // fair-use paragraph switches to mixing text and link components.
                        text.AddMarkupContent(125, "SCMM has not reviewed all of the sites linked to its website and is not responsible for the contents of any such linked site. The presence of any link does not imply endorsement by SCMM of the site. The use of any linked website is at the user’s own risk.");
                    }));
                    paper.CloseComponent();
                    paper.AddMarkupContent(126, "\r\n        \r\n        ");

                    paper.OpenComponent<MudText>(127);
                    paper.AddComponentParameter(128, "Typo", Typo.h6);
                    paper.AddComponentParameter(129, "Color", Color.Default);
                    paper.AddComponentParameter(130, "GutterBottom", true);
                    paper.AddAttribute(131, "ChildContent", (RenderFragment)(text =>
                    {
                        text.AddContent(132, "7. Fair Use");
                    }));
                    paper.CloseComponent();
                    paper.AddMarkupContent(133, "\r\n        ");

                    paper.OpenComponent<MudText>(134);
                    paper.AddComponentParameter(135, "Typo", Typo.body2);
                    paper.AddComponentParameter(136, "Color", Color.Secondary);
                    paper.AddComponentParameter(137, "GutterBottom", true);
                    paper.AddAttribute(138, "ChildContent", (RenderFragment)(text =>
                    {
                        // This paragraph interleaves text nodes with MudLink components inside one
                        // MudText fragment, so the spaces at the ends of the literal strings are
                        // what separate the words from the link text.
                        text.AddContent(139, "SCMM provides a subset of material and information via its ");
                        text.OpenComponent<MudLink>(140);
                        text.AddComponentParameter(141, "Typo", Typo.body2);
                        // A root-relative path, resolved against the current site's address by the
                        // browser. Target "_blank" opens it in a new browsing context.
                        text.AddComponentParameter(142, "Href", "/docs");
                        text.AddComponentParameter(143, "Target", "_blank");
                        text.AddAttribute(144, "ChildContent", (RenderFragment)(link =>
                        {
                            link.AddContent(145, "public API");
                        }));
                        text.CloseComponent();
                        // Text between the two links; its leading and trailing spaces keep the
                        // links from touching the surrounding words.
                        text.AddContent(146, " for use in (non-commerical) 3rd party systems. By using these APIs, you agree to do so in a way that is considered ");
                        text.OpenComponent<MudLink>(147);
                        text.AddComponentParameter(148, "Typo", Typo.body2);
                        // An absolute external address with no Target parameter, so it opens in
                        // the same tab.
                        text.AddComponentParameter(149, "Href", "https://www.copyright.gov/fair-use/more-info.html");
                        text.AddAttribute(150, "ChildContent", (RenderFragment)(link =>
                        {
                            // The quote marks are escaped in C#, and AddContent encodes them for
                            // HTML, so they display as literal quotation marks around the link
                            // text.
                            link.AddContent(151, "\"fair use\"");
                        }));
                        text.CloseComponent();
                        // The closing text of the fair-use paragraph; it follows the second link's
                        // CloseComponent, so it is rendered after the link rather than inside it.
                        text.AddContent(152, " and with consideration for the performance of SCMM services. Excessive spam or abuse of these APIs may lead to your access being revoked without notice.");
                    }));
                    paper.CloseComponent();
                    paper.AddMarkupContent(153, "\r\n    \r\n        ");

                    paper.OpenComponent<MudText>(154);
                    paper.AddComponentParameter(155, "Typo", Typo.h6);
                    paper.AddComponentParameter(156, "Color", Color.Default);
                    paper.AddComponentParameter(157, "GutterBottom", true);
                    paper.AddAttribute(158, "ChildContent", (RenderFragment)(text =>
                    {
                        text.AddContent(159, "8. Privacy");
                    }));
                    paper.CloseComponent();
                    paper.AddMarkupContent(160, "\r\n        ");

                    paper.OpenComponent<MudText>(161);
                    paper.AddComponentParameter(162, "Typo", Typo.body2);
                    paper.AddComponentParameter(163, "Color", Color.Secondary);
                    paper.AddComponentParameter(164, "GutterBottom", true);
                    paper.AddAttribute(165, "ChildContent", (RenderFragment)(text =>
                    {
                        text.AddContent(166, "Please read our ");
                        // Points to the site's own privacy route without a Target, so it opens in
                        // the current tab. The trailing "." is a separate text node right after
                        // the link's CloseComponent, which keeps the full stop outside the link.
                        text.OpenComponent<MudLink>(167);
                        text.AddComponentParameter(168, "Typo", Typo.body2);
                        text.AddComponentParameter(169, "Href", "/privacy");
                        text.AddAttribute(170, "ChildContent", (RenderFragment)(link =>
                        {
                            link.AddContent(171, "Privacy Policy");
                        }));
                        text.CloseComponent();
                        text.AddContent(172, ".");
                    }));
                    paper.CloseComponent();
                    paper.AddMarkupContent(173, "\r\n        \r\n        ");

                    paper.OpenComponent<MudText>(174);
                    paper.AddComponentParameter(175, "Typo", Typo.h6);
                    paper.AddComponentParameter(176, "Color", Color.Default);
                    paper.AddComponentParameter(177, "GutterBottom", true);
                    paper.AddAttribute(178, "ChildContent", (RenderFragment)(text =>
                    {
                        text.AddContent(179, "9. Site Terms of Use Modifications");
                    }));
                    paper.CloseComponent();
                    paper.AddMarkupContent(180, "\r\n        ");

                    paper.OpenComponent<MudText>(181);
                    paper.AddComponentParameter(182, "Typo", Typo.body2);
                    paper.AddComponentParameter(183, "Color", Color.Secondary);
                    paper.AddComponentParameter(184, "GutterBottom", true);
                    paper.AddAttribute(185, "ChildContent", (RenderFragment)(text =>
                    {
                        // Plain AddContent again, so this revision notice is HTML-encoded like the
                        // other text-node paragraphs.
                        text.AddContent(186, "SCMM may revise these Terms of Use for its website at any time without prior notice. By using this website, you are agreeing to be bound by the current version of these Terms and Conditions of Use.");
                    }));
                    paper.CloseComponent();
                    paper.AddMarkupContent(187, "\r\n\r\n        ");

                    paper.OpenComponent<MudText>(188);
                    paper.AddComponentParameter(189, "Typo", Typo.h6);
                    paper.AddComponentParameter(190, "Color", Color.Default);
                    paper.AddComponentParameter(191, "GutterBottom", true);
                    paper.AddAttribute(192, "ChildContent", (RenderFragment)(text =>
                    {
                        text.AddContent(193, "10. Governing Law");
                    }));
                    paper.CloseComponent();
                    paper.AddMarkupContent(194, "\r\n        ");

                    // The final paragraph does not set GutterBottom, so it keeps MudText's default
                    // and adds no bottom gutter inside the paper's padding. A new section added
                    // after it would need GutterBottom set on this block to keep the spacing used
                    // elsewhere.
                    paper.OpenComponent<MudText>(195);
                    paper.AddComponentParameter(196, "Typo", Typo.body2);
                    paper.AddComponentParameter(197, "Color", Color.Secondary);
                    paper.AddAttribute(198, "ChildContent", (RenderFragment)(text =>
                    {
                        text.AddContent(199, "Any claim related to SCMM's website shall be governed by the laws of New Zealand without regards to its conflict of law provisions.");
                    }));
                    paper.CloseComponent();
                }));
                // Closes the MudPaper opened at the start of the page-content fragment.
                pageContent.CloseComponent();
            }));
            // Closes PageContainer; an Open/Close imbalance here would leave the render tree
            // unbalanced for the whole page.
            builder.CloseComponent();
        }
    }
}
