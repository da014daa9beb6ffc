/*
 * Request condition for the Domain APIs that always sets the player's user agent and, when
 * GameRegistry.Setting exists, a JSG_LOGIN_SESSION cookie. SetContentsCookie can add the WebView's
 * cookies for the request URL afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Net;
using System.Net;

namespace Domain.BL.Api
{
    /// <summary>
    /// Domeinメソッド間引数用のリクエスト条件設定
    /// 各Apiクラスで用い、以下の共通設定とする
    /// 共通設定には必要に応じて↑の共通設定に加える（ApiLib側には影響がないように）
    /// ApiLibのHttpConditionのみで構わないのであれば、Domain.HttpConditionの使用を避ける
    /// </summary>
    public class GameHttpCondition : HttpCondition
    {
        /// <param name="uri">リクエストURL</param>
        /// <param name="parameters">リクエストパラメータ</param>
        public GameHttpCondition(System.Uri uri, RequestParameters parameters = null)
            : base(uri, parameters)
        {
            UserAgent = GameRegistry.Player.GetUserAgent();
            if (GameRegistry.Setting != null)
            {
                // Cookies is created on first need, so each path that adds a cookie guards it
                // first.
                if (Cookies == null)
                {
                    Cookies = new CookieCollection();
                }
                AddCookie(new Cookie("JSG_LOGIN_SESSION", GameRegistry.Setting.TorritiaLoginId));
            }
        }

        public GameHttpCondition(System.Uri uri, IEnumerable<Cookie> cookies, RequestParameters parameters = null) : base(uri, parameters)
        {
            UserAgent = GameRegistry.Player.GetUserAgent();

            // With no Setting, no session cookie is added and the passed cookies are ignored.
            if (GameRegistry.Setting == null)
            {
                return;
            }

            if (Cookies == null)
            {
                Cookies = new CookieCollection();
            }

            // A session cookie from the passed list wins only if its value differs from the stored
            // login ID; e.g. stored "A" with a cookie "B" sends "B", while a cookie "A" or none
            // sends "A".
            var torritiaSessionCookie = cookies.FirstOrDefault(c => c.Name == "JSG_LOGIN_SESSION" && c.Value != GameRegistry.Setting.TorritiaLoginId);
            var sessionValue = torritiaSessionCookie == null ? GameRegistry.Setting.TorritiaLoginId : torritiaSessionCookie.Value;
            AddCookie(new Cookie("JSG_LOGIN_SESSION", sessionValue));
        }

        public void SetContentsCookie()
        {
            // WebViewCookieService に対する依存は残酷な感もありますが
            // オレオレCookieManager 開発よりはマシと判断し見送ります
            var cookies = Resolver.WebViewCookieService.GetCookies(Uri);
            if (Cookies == null)
            {
                Cookies = new CookieCollection();
            }

            // Every cookie the WebView holds for this request URL is added after any session
            // cookie already set.
            foreach (var cookie in cookies)
            {
                AddCookie(cookie);
            }
        }

        private void AddCookie(Cookie cookie)
        {
            this.Cookies.Add(cookie);
        }
    }
}
