using UnityEngine;
using GooglePlayGames;

namespace GooglePlayGames
{
    /// <summary>
    /// The setters configure what authentication and FetchTokens request, so call them first. The
    /// email, auth code and ID token getters return values already fetched, which means the
    /// matching request flag and, for the auth code or ID token, a web client id must be set
    /// beforehand. A call made earlier finds nothing to return yet.
    /// </summary>
    internal interface TokenClient
    {
        /// <summary>
        /// Get the correct email address for the authenticated user.
        /// </summary>
        /// <returns>The email.</returns>
        string GetEmail ();

        /// <summary>
        /// Get the Grant OAuth token for the user..
        /// </summary>
        /// <returns>The authentication code.</returns>
        string GetAuthCode ();

        /// <summary>
        /// Get the OpenID Connect ID Token for the authenticated player.
        /// </summary>
        /// <returns>The identifier token.</returns>
        string GetIdToken ();
        
    
        /// <summary>
        /// Gets the grant access token with the additional specified
        /// scopes provided. This will prompt the user to allow the
        /// additional scopes, if required
        /// </summary>
        /// <param name="reAuthenticateIfNeeded">If set to <c>true</c> re authenticate if needed.</param>
        /// <param name="callback">Callback for results.  If the access is denied, the
        /// String passed to the callback should be null.  Otherwise the
        /// String is the oauth token.</param>
        void GetAnotherServerAuthCode(bool reAuthenticateIfNeeded, System.Action<string> callback);
    
        /// <summary>
        /// Signout this authenticated user.
        /// </summary>
        void Signout ();

        /// <summary>
        /// Set weither the TokenClient should retrieve the Auth Code.
        /// </summary>
        /// <param name="flag">If set to <c>true</c> the TokenClient will
        /// automatically request and cache the auth code when Authenticate() is
        /// called.</param>
        /// <param name="forceRefresh">If set to <c>true</c> will force a refresh
        /// of the access token to retrieve the auth code.</param>
        void SetRequestAuthCode (bool flag, bool forceRefresh);

        /// <summary>
        /// Sets whether the email should be requested.
        /// </summary>
        /// <param name="flag">Flag.</param>
        void SetRequestEmail (bool flag);

        /// <summary>
        /// Sets whether the OpenID Connect ID Token should be requested.
        /// </summary>
        /// <param name="flag">Flag.</param>        
        void SetRequestIdToken (bool flag);

        /// <summary>
        /// Sets the web client identifier, needed for Auth Code or Id Token.
        /// </summary>
        /// <param name="webClientId">Web client identifier.</param>
        void SetWebClientId (string webClientId);

        /// <summary>
        /// Sets which account name should be used, if any
        /// </summary>
        /// <param name="accountName">Account name.</param>
        void SetAccountName (string accountName);

        /// <summary>
        /// Extra scopes widen the consent asked of the user. Add them before fetching tokens so
        /// they are part of the request; a call with no arguments adds nothing.
        /// </summary>
        void AddOauthScopes (params string[] scopes);

        /// <summary>
        /// Sets the hide popups flag.  Affects whether popups showing error messages
        /// due to play services failures will be shown or not.
        /// </summary>
        void SetHidePopups (bool flag);
        
        /// <summary>
        /// Fetches the auth code and access token to it can be retrieved later.
        /// </summary>
        /// <param name="silent">If set to <c>true</c> silent.</param>
        /// <param name="callback">Callback.</param>
        void FetchTokens (bool silent, System.Action<int> callback);
    }
}
