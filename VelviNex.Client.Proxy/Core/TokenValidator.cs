/*
 * Judges tokens against the local clock: a token is valid until ExpiresOn and is past half-life
 * once more than half of ExpiresIn seconds have passed since IssuedOn.
 */
using System;

namespace VelviNex.Client.Proxy.Core
{
    public class TokenValidator : ITokenValidator
    {
        public bool Validate(Token token)
        {
            if (token == null)
                return false;
            
            return DateTime.Now <= token.ExpiresOn;
        }

        public bool IsHalfLife(Token token)
        {
            // For example, ExpiresIn 3600 and IssuedOn 10:00 put the half-life at 10:30.
            var secondsToHalfLife = token.ExpiresIn/2;
            var tokenHalfLife = token.IssuedOn.AddSeconds(secondsToHalfLife);
            
            return DateTime.Now > tokenHalfLife;
        }
    }
}
